/*
 * A reduced user record that ChangePasswordFragment receives from its change-password and logout
 * calls and from the stored last-logged user. The fragment reads its token, name,
 * ProfileManagerKey, success flags and LastErrorMessage. With OptIn, only members marked with
 * JsonProperty are mapped, and keys missing from the JSON leave their properties at default
 * values.
 */
using Newtonsoft.Json;

namespace MelvoBex.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public class UserInfo
    {
        [JsonProperty("IsLogInSuccessful")]
        public bool IsLogInSuccessful { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("ID")]
        public long ID { get; set; }
        [JsonProperty("ProfileID")]
        public long ProfileID { get; set; }
        [JsonProperty("AuthenticationToken")]
        public string AuthenticationToken { get; set; }
        [JsonProperty("ProfileManagerKey")]
        public string ProfileManagerKey { get; set; }
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
        /// <summary>
        /// This flag and IsRequestSuccessful must both be true for ChangePasswordFragment to treat
        /// a change as done. A response without this key leaves it false.
        /// </summary>
        [JsonProperty("IsChangePasswordSuccessful")]
        public bool IsChangePasswordSuccessful { get; set; }
        [JsonProperty("DefaultCompanyID")]
        public long DefaultCompanyID { get; set; }
        [JsonProperty("LastErrorTitle")]
        public string LastErrorTitle { get; set; }
        [JsonProperty("LastErrorMessage")]
        public string LastErrorMessage { get; set; }
        [JsonProperty("SessionKey")]
        public string SessionKey { get; set; }
        [JsonProperty("AWSELB")]
        public string AWSELB { get; set; }
        [JsonProperty("CookiesAuthenticationToken")]
        public string CookiesAuthenticationToken { get; set; }
    }
}
