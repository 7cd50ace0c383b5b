/*
 * Groups two service URLs and a secret key as settable strings.
 */
namespace Milaro.Plugin.TI.Models
{
    public class CBox
    {
        public string ServiceUrl { get; set; }
        public string IdpServiceUrl { get; set; }
        public string SecretKey { get; set; }
    }
}
