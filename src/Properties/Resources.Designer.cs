namespace SolveBex.Properties
{
    /// <summary>
    /// Silnie typowana klasa zasobów projektu (Properties/Resources.resx).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("SolveBex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap loading
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loading"); }
        }

        internal static System.Drawing.Bitmap refresh_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("refresh_icon"); }
        }

        internal static System.Drawing.Icon _16_ok
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("_16_ok"); }
        }

        internal static System.Drawing.Icon _16_not_ok
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("_16_not_ok"); }
        }
    }
}
