/*
 * Holds a success flag, a message and a payload of any type together.
 */
namespace EvolutionaryComputing.Data.Results
{
    public class MyResult<T>
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public T Object { get; set; }
    }
}
