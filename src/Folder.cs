using QuaretiaLib;

namespace GTPacker
{
    /// <summary>
    /// Settings kept in the Tag of every tree node. Folders use all of them; file nodes carry a
    /// Folder only so that every Tag can be read the same way.
    /// </summary>
    public class Folder
    {
        public GTModule.imageFormat imageFormat = GTModule.imageFormat.NativeFormat;
        /// <summary>
        /// -1 means no fixed address: the folder follows the data placed before it.
        /// </summary>
        public int startAddress;
        public int width;
        public int height;

        public Folder() : this(-1)
        {
        }

        public Folder(int startAddress)
        {
            this.startAddress = startAddress;
        }
    }
}
