// Stands in for AutoMate's utilities: where the product's redirection links point. The base address is the
// setting BaseRedirectionUrl of the host program's configuration file.
using System.Configuration;

namespace AutoMate.Utilities.v11
{
    public static class InfoManager
    {
        public static string GetBaseRedirectionUrl()
        {
            return ConfigurationManager.AppSettings["BaseRedirectionUrl"];
        }
    }
}
