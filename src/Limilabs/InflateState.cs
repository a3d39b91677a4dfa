/*
 * Fourteen states numbered 0 to 13; the default value of the enum is Method.
 */
namespace Limilabs
{
	internal enum InflateState
	{
		Method = 0,
		Flag = 1,
		Dictionary4 = 2,
		Dictionary3 = 3,
		Dictionary2 = 4,
		Dictionary1 = 5,
		Dictionary0 = 6,
		Blocks = 7,
		Check4 = 8,
		Check3 = 9,
		Check2 = 10,
		Check1 = 11,
		Done = 12,
		Bad = 13,
	}
}
