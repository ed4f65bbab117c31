/*
 * Declares an empty internal class that holds no state and defines no members.
 */
using System.Drawing.Imaging;

namespace EvolutionaryComputing.GUI
{
    internal class BitmapSaver
    {
    }
}
