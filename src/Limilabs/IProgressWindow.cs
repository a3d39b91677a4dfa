/*
 * Contract for a display that shows process names, errors and info, and can be closed.
 */
namespace Limilabs
{
	internal interface IProgressWindow
	{
		void ShowProcessName(string name);
		void ShowError(string message);
		void ShowInfo(string message);
		void Close();
	}
}
