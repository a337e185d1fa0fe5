namespace WelroNo.CustomControls
{
    /// <summary>
    ///   A strongly-typed resource class for Resource.resx.
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceManager;

        internal static global::System.Resources.ResourceManager Manager
        {
            get
            {
                if (object.ReferenceEquals(resourceManager, null))
                {
                    resourceManager = new global::System.Resources.ResourceManager("WelroNo.CustomControls.Resource", typeof(Resource).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        ///   The icon of the custom "Whiteboard" activity type.
        /// </summary>
        internal static global::System.Drawing.Icon act4icon
        {
            get { return (global::System.Drawing.Icon)Manager.GetObject("act4icon"); }
        }
    }
}
