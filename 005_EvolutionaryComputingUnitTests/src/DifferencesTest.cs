/*
 * NUnit fixture with an empty setup and two test methods whose bodies are empty, so both pass.
 */
using NUnit.Framework;


namespace EvolutionaryComputing.UnitTests
{
    public class DifferencesTest
    {
         [SetUp]
        public void Setup()
        {

        }

        [Test]
        public void Test0()
        {
        }

        [Test]
        public void Test1()
        {
        }
    }
}
