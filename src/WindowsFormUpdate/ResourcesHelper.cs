/*
 * Returns localized UI strings for the current thread's UI culture, reading from one of six
 * resource managers that the static constructor builds once. GetResourceString matches the culture
 * name exactly, so any other name, such as "fr-CA" or a neutral "de", falls back to the English
 * manager.
 */
namespace WindowsFormUpdate
{
    public class ResourcesHelper
    {
        #region all resource manager

        public static System.Resources.ResourceManager zh_manager;

        public static System.Resources.ResourceManager en_manager;

        public static System.Resources.ResourceManager fr_manager;

        public static System.Resources.ResourceManager de_manager;

        public static System.Resources.ResourceManager da_manager;

        public static System.Resources.ResourceManager nl_manager;

        /// <summary>
        /// Runs before any static member is first used, so every manager is set before
        /// GetResourceString reads it.
        /// </summary>
        static ResourcesHelper()
        {
            zh_manager = new System.Resources.ResourceManager(typeof(Properties.Resources));
            en_manager = new System.Resources.ResourceManager(typeof(Properties.Resources_En));
            fr_manager = new System.Resources.ResourceManager(typeof(Properties.Resources_Fr));
            de_manager = new System.Resources.ResourceManager(typeof(Properties.Resources_De));
            da_manager = new System.Resources.ResourceManager(typeof(Properties.CreateDaResource));
            nl_manager = new System.Resources.ResourceManager(typeof(Properties.CreateNlResource));
        }

        #endregion

        public static string GetResourceString(string name)
        {
            // The switch compares names exactly and case-sensitively; the result is null when an
            // entry is missing or its value is not a string.
            switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-CN":
                    return zh_manager.GetObject(name) as string;

                case "da-DK":
                    return da_manager.GetObject(name) as string;

                case "de-DE":
                    return de_manager.GetObject(name) as string;

                case "fr-FR":
                    return fr_manager.GetObject(name) as string;

                case "nl-NL":
                    return nl_manager.GetObject(name) as string;

                default:
                    return en_manager.GetObject(name) as string;
            }
        }
    }
}
