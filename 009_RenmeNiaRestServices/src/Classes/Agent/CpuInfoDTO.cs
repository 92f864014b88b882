/*
 * Holds CPU and system figures read from JSON. The camelCase properties are the wire form, and the
 * read-only PascalCase getters, hidden from JSON, give them to callers. Only SystemUpTime does
 * more than pass a field through: it turns the raw uptime into a short day, hour and minute
 * string.
 */
using System;
using System.Text.Json.Serialization;

namespace RenmeNia.RestServices.Classes.Agent {

    public class CpuInfoDTO {

        public string name { get; set; }

        public long frequency { get; set; }

        public int logicalCpuCount { get; set; }

        public int physicalCpuCount { get; set; }

        public long systemUptime { get; set; }

        public double systemLoadAverage { get; set; }

        /// <summary>
        /// JsonIgnore keeps these read-only mirrors out of System.Text.Json output, so each value
        /// is written once under its camelCase name.
        /// </summary>
        [JsonIgnore]
        public string Name { get {
                return name;
            } }

        [JsonIgnore]
        public long Frequency { get {
                return frequency;
            } }

        [JsonIgnore]
        public int LogicalCount { get {
                return logicalCpuCount;
            } }

        [JsonIgnore]
        public int PhysicalCount { get {
                return physicalCpuCount;
            } }

        /// <summary>
        /// Returns a string representation of the time since the system booted up.
        /// </summary>
        [JsonIgnore]
        public string SystemUpTime {
            get {
                
                // systemUptime is treated as seconds, with 86400 per day and 3600 per hour. For
                // 93784 this gives 1 day with 7384 left, then 2 hours with 184 left, then 3
                // minutes, so the result is "1 d 2:03 h". Leftover seconds are dropped.
                var systemUptimeDays = Math.DivRem(systemUptime, 60*60*24, out long secondsInFullHoursAndLess);
                var systemUptimeHoursFull = Math.DivRem(secondsInFullHoursAndLess, 60*60, out long secondsInMinutesFull);
                var systemUptimeMinutes = Math.DivRem(secondsInMinutesFull, 60, out _);
                
                var systemUpTimeAsString= string.Empty;
                if (systemUptimeDays > 0)
                {
                    systemUpTimeAsString = systemUptimeDays + " d";
                }
                // The hour part is written whenever anything remains below a full day, even under
                // a minute, so 30 seconds gives "0 h". A whole number of days, such as 172800,
                // gives just "2 d".
                if (secondsInFullHoursAndLess > 0)
                {
                    if (systemUpTimeAsString.Length > 0)
                        systemUpTimeAsString += " ";
                    systemUpTimeAsString += systemUptimeHoursFull;
                    // Minutes appear only when non-zero and are padded to two digits, so 7200
                    // gives "2 h" and 7260 gives "2:01 h".
                    if (systemUptimeMinutes > 0)
                        systemUpTimeAsString += ":" + systemUptimeMinutes.ToString("D2");
                    systemUpTimeAsString += " h";
                }
                // Reached when neither days nor a remainder were written, for example an uptime of
                // 0, which is then shown as "0:01 h" instead of an empty string.
                if (systemUpTimeAsString.Length == 0)
                    systemUpTimeAsString = "0:01 h";
                return systemUpTimeAsString;

            }
        }

        [JsonIgnore]
        public double SystemLoadAverage { get {
                return systemLoadAverage;
            } }

    }
}
