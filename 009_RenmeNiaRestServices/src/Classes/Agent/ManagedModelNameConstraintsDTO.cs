/*
 * Holds two expression and template string pairs, one for versions and one for backups. They are
 * stored as camelCase JSON properties with JsonIgnore'd PascalCase getters. The parameterless
 * constructor leaves every field null, and the four-argument one fills them all at once. Neither
 * constructor checks its input, so nulls pass through.
 */
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {
    public class ManagedModelNameConstraintsDTO {
        public string expressionForVersion { get; set; }
        public string templateForVersion { get; set; }
        public string expressionForBackup { get; set; }
        public string templateForBackup { get; set; }

        [JsonIgnore]
        public string ExpressionForVersion {
            get {
                return expressionForVersion;
            }
        }

        [JsonIgnore]
        public string TemplateForVersion {
            get {
                return templateForVersion;
            }
        }

        [JsonIgnore]
        public string ExpressionForBackup {
            get {
                return expressionForBackup;
            }
        }

        [JsonIgnore]
        public string TemplateForBackup {
            get {
                return templateForBackup;
            }
        }

        public ManagedModelNameConstraintsDTO() {
        }

        /// <summary>
        /// Arguments are assigned in this order: version expression, version template, backup
        /// expression, backup template. Swapping them silently mixes the pairs.
        /// </summary>
        public ManagedModelNameConstraintsDTO(string eForVersion, string tForVersion, string eForBackup, string tForBackup) {
            expressionForVersion = eForVersion;
            templateForVersion = tForVersion;
            expressionForBackup = eForBackup;
            templateForBackup = tForBackup;
        }
    }
}
