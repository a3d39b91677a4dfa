/*
 * Walks a local folder depth-first and returns matching files and folders, each with its path
 * relative to the starting folder. GetItems resets the result list and the folder-name stack, then
 * calls SearchFolder. SearchFolder adds matching files first and, when Recursive is set, then
 * descends into each matching subfolder. The stack holds the names of the folders entered so far,
 * which gives the relative path. A folder whose name fails the folder matcher is skipped together
 * with everything inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace Limilabs.FTP.Client
{
	internal class DirectoryScanner
	{
		private readonly LocalSearchOptions _options;
		private List<TargetLocalItem> _localItems;
		private Stack<string> _folderStack;
		public DirectoryScanner()
			: this(new LocalSearchOptions())
		{
		}
		public DirectoryScanner(LocalSearchOptions options)
		{
			ThrowIf.IsArgumentNull(options, "options");
			this._options = options;
		}
		public List<TargetLocalItem> GetItems(string folderPath)
		{
			this._localItems = new List<TargetLocalItem>();
			this._folderStack = new Stack<string>();
			this.SearchFolder(folderPath);
			return this._localItems;
		}
		private void SearchFolder(string folderPath)
		{
			string[] files = Directory.GetFiles(folderPath, "*", SearchOption.TopDirectoryOnly);
			for (int i = 0; i < files.Length; i++)
			{
				this.AddItemIfMatch(files[i]);
			}
			if (this._options.Recursive)
			{
				string[] directories = Directory.GetDirectories(folderPath, "*", SearchOption.TopDirectoryOnly);
				for (int j = 0; j < directories.Length; j++)
				{
					this.AddFolderIfMatch(directories[j]);
				}
			}
		}
		private void AddFolderIfMatch(string folder)
		{
			if (this._options.FolderMatcher.Matches(Path.GetFileName(folder)))
			{
				// The folder is recorded with its parent's relative path, because its own name is
				// pushed only afterwards.
				this._localItems.Add(TargetLocalItem.CreateFolder(this.GetCurrentRelativePath(), folder));
				this._folderStack.Push(Path.GetFileName(folder));
				this.SearchFolder(folder);
				this._folderStack.Pop();
			}
		}
		private void AddItemIfMatch(string file)
		{
			if (this._options.FileMatcher.Matches(Path.GetFileName(file)))
			{
				long length = (new FileInfo(file)).Length;
				this._localItems.Add(TargetLocalItem.CreateFile(this.GetCurrentRelativePath(), file, length));
			}
		}
		private string[] GetCurrentRelativePath()
		{
			// Stack enumeration yields the innermost folder first, so reversing it gives the
			// outermost-first path order.
			List<string> path = new List<string>(this._folderStack);
			path.Reverse();
			return path.ToArray();
		}
	}
}
