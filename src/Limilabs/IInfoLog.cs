/*
 * Contract for sinks that accept informational message strings.
 */
namespace Limilabs
{
	internal interface IInfoLog
	{
		void Info(string message);
	}
}
