/*
 * Lists a remote FTP folder through Ftp.GetList and returns the matching files and folders,
 * recursing into matching subfolders when Recursive is set. GetItems validates the starting
 * folder, resets the result list and folder-name stack, and hands over to Search. Search treats
 * each listed item as a file, folder or symlink. Folder names are pushed before and popped after
 * each recursive call, so the stack always equals the path from the starting folder and becomes
 * each item's relative path.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace Limilabs.FTP.Client
{
	internal class DirectorySearch
	{
		private readonly RemoteSearchOptions _options;
		private readonly Ftp _ftp;
		private List<RemoteSearchItem> _items;
		private Stack<string> _folderStack;
		public DirectorySearch(Ftp ftp)
			: this(ftp, new RemoteSearchOptions())
		{
		}
		public DirectorySearch(Ftp ftp, RemoteSearchOptions options)
		{
			ThrowIf.IsArgumentNull(options, "options");
			this._ftp = ftp;
			this._options = options;
		}
		public List<RemoteSearchItem> GetItems(string folder)
		{
			// Null throws, but an empty string skips the separator and existence checks and is
			// passed to GetList as it is.
			ThrowIf.IsArgumentNull(folder, "folder");
			if (!string.IsNullOrEmpty(folder))
			{
				// A folder name containing '/' or '\' throws here, so the starting folder must be
				// a single name.
				StringChecker.CheckFilePath(folder);
				if (!this._ftp.FolderExists(folder))
				{
					throw new FtpException("Remote folder \"{0}\" not found. Directory search aborted.", new object[] { folder });
				}
			}
			this._items = new List<RemoteSearchItem>();
			this._folderStack = new Stack<string>();
			this.Search(folder);
			return this._items;
		}
		private void Search(string folder)
		{
			foreach (FtpItem item in this._ftp.GetList(folder))
			{
				if (item.IsFile)
				{
					this.AddFileIfMatch(folder, item);
				}
				else if (!this._options.Recursive)
				{
					// Without recursion, folders and symlinks are skipped entirely; only files are
					// matched.
					continue;
				}
				else if (item.IsFolder)
				{
					this.AddFolderIfMatch(folder, item);
				}
				else if (item.IsSymlink)
				{
					this.HandleSymlink(folder, item);
				}
			}
		}
		private void AddFileIfMatch(string parentFolder, FtpItem file)
		{
			if (this._options.FileMatcher.Matches(file))
			{
				long? size = file.Size;
				// When the listing carried no size, one extra GetFileSize request fetches it from
				// the server.
				long fileSize = (size.HasValue ? size.GetValueOrDefault() : this._ftp.GetFileSize(PathBuilder.Combine(parentFolder, file.Name)));
				this._items.Add(RemoteSearchItem.CreateFile(this.GetCurrentRelativePath(), parentFolder, file, fileSize));
			}
		}
		private void AddFolderIfMatch(string parentFolder, FtpItem folderItem)
		{
			if (this._options.FolderMatcher.Matches(folderItem))
			{
				this._items.Add(RemoteSearchItem.CreateFolder(this.GetCurrentRelativePath(), parentFolder, folderItem));
				this._folderStack.Push(folderItem.Name);
				this.Search(PathBuilder.Combine(parentFolder, folderItem.Name));
				this._folderStack.Pop();
			}
		}
		private void HandleSymlink(string parentFolder, FtpItem item)
		{
			SearchSymlinkAction symlinkAction = this._options.SymlinkAction;
			// Follow treats the symlink as a folder, so the folder matcher decides and the link is
			// listed under its own name; any action other than Follow or Throw ignores the link
			// silently.
			if (symlinkAction == SearchSymlinkAction.Follow)
			{
				this.AddFolderIfMatch(parentFolder, item);
			}
			else if (symlinkAction == SearchSymlinkAction.Throw)
			{
				throw new FtpException("Symlink encountered during search at: {0}", new object[] { PathBuilder.Combine(parentFolder, item.Name) });
			}
		}
		private string[] GetCurrentRelativePath()
		{
			List<string> path = new List<string>(this._folderStack);
			path.Reverse();
			return path.ToArray();
		}
	}
}
