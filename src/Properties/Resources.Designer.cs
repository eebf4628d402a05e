namespace ProComm.Properties
{
    /// <summary>
    /// Images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("ProComm.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap plus
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("plus"))); }
        }

        internal static global::System.Drawing.Bitmap minus
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("minus"))); }
        }

        internal static global::System.Drawing.Bitmap ProCommLogo
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ProCommLogo"))); }
        }
    }
}
