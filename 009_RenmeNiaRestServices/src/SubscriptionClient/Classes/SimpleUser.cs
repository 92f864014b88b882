/*
 * A user profile with id, title, user name, structured Name, preferred language, gender and
 * groups. Each stays null until set.
 */
using System.Collections.Generic;

namespace RenmeNia.RestServices.SubscriptionClient.Classes
{
    public class SimpleUser
    {
        public SimpleUser()
        {
        }
        public string id { get; set; }
        public string title { get; set; }
        public string userName { get; set; }
        public Name name { get; set; }
        public string preferredLanguage { get; set; }
        public string gender { get; set; }
        public List<Group> groups { get; set; }
    }
}
