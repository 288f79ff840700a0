namespace LocalSyviNex.Properties {
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The program's images, read from Properties/Resources.resx.
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("LocalSyviNex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap outline_print_white_24dp => (Bitmap)ResourceManager.GetObject("outline_print_white_24dp");

        internal static Bitmap round_check_circle_outline_white_24dp => (Bitmap)ResourceManager.GetObject("round_check_circle_outline_white_24dp");

        internal static Bitmap round_done_white_24dp => (Bitmap)ResourceManager.GetObject("round_done_white_24dp");

        internal static Bitmap round_home_white_24dp => (Bitmap)ResourceManager.GetObject("round_home_white_24dp");

        internal static Bitmap round_two_wheeler_white_24dp => (Bitmap)ResourceManager.GetObject("round_two_wheeler_white_24dp");
    }
}
