/*
 * Mutable pair of two integers, a Key and a Value, set at construction.
 */
namespace EvolutionaryComputing.Data.Data
{
	public class Pair
	{
		public int Key { get; set; }
		public int Value { get; set; }

		public Pair(int key, int value)
		{
			Key = key;
			Value = value;
		}
	}
}
