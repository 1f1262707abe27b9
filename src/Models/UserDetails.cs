/*
 * These types map the login response and its company and entity lists, plus a plain class holding
 * a user name and password. UserDetails uses opt-in serialization, so only members marked with
 * JsonProperty are read from or written to JSON. The nested list types and CredentialsModel use
 * the default rules, where every public property takes part.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelvoBex.Models
{
    [JsonObject(MemberSerialization.OptIn)]
    public class UserDetails
    {
        [JsonProperty("IsLogInSuccessful")]
        public bool IsLogInSuccessful { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonProperty("Code")]
        public string Code { get; set; }
        [JsonProperty("ID")]
        public long ID { get; set; }
        [JsonProperty("ProfileID")]
        public long ProfileID { get; set; }
        [JsonProperty("DefaultCompanyID")]
        public long DefaultCompanyID { get; set; }
        [JsonProperty("SubscriptionID")]
        public string SubscriptionID { get; set; }
        [JsonProperty("AuthenticationToken")]
        public string AuthenticationToken { get; set; }
        [JsonProperty("ProfileManagerKey")]
        public string ProfileManagerKey { get; set; }
        [JsonProperty("ApplicationName")]
        public string ApplicationName { get; set; }
        [JsonProperty("IsChangePasswordSuccessful")]
        public bool IsChangePasswordSuccessful { get; set; }
        [JsonProperty("IsRequestSuccessful")]
        public bool IsRequestSuccessful { get; set; }
        [JsonProperty("TimeStamp")]
        public string TimeStamp { get; set; }
        [JsonProperty("LastErrorTitle")]
        public string LastErrorTitle { get; set; }
        [JsonProperty("LastErrorMessage")]
        public string LastErrorMessage { get; set; }
        [JsonProperty("LastErrorDetails")]
        public string LastErrorDetails { get; set; }
        [JsonProperty("ErrorCode")]
        public long ErrorCode { get; set; }
        /// <summary>
        /// ErrorID has no JsonProperty attribute, so under OptIn it is never filled from JSON and
        /// keeps its default of 0.
        /// </summary>
        public long ErrorID { get; set; }
        [JsonProperty("RequestKey")]
        public string RequestKey { get; set; }
        [JsonProperty("ServerProcessingTicks")]
        public long ServerProcessingTicks { get; set; }
        [JsonProperty("ProcessingServer")]
        public string ProcessingServer { get; set; }
        [JsonProperty("AuthorizedCompanies")]
        public List<AuthorizedCompanies> AuthorizedCompanies { get; set; }
        [JsonProperty("AuthorizedEntities")]
        public List<AuthorizedEntities> AuthorizedEntities { get; set; }
    }

    public class AuthorizedCompanies
    {
        [JsonProperty("ID")]
        public long ID { get; set; }
        /// <summary>
        /// Code is a long here but a string in UserDetails and EntityActions, so a non-numeric
        /// company code in the JSON would make deserialization fail.
        /// </summary>
        [JsonProperty("Code")]
        public long Code { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
    }

    public class AuthorizedEntities
    {
        [JsonProperty("EntityID")]
        public long EntityID { get; set; }
        [JsonProperty("IsHidden")]
        public bool IsHidden { get; set; }
    }

    /// <summary>
    /// There are no attributes on this class, so both properties are serialized under their own
    /// names.
    /// </summary>
    public class CredentialsModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
   
}
