using System.Collections.Generic;
using be.cyladex.nbtfile.doip;
using Newtonsoft.Json;

namespace be.cyladex.belvevik.Classes.cloud
{
    /// <summary>
    /// An installation as the cloud knows it: its identifier (kept in the project's metadata as
    /// the cloud identifier), its name and its central units, each sent and read as CentralUnit
    /// writes itself in JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Installation
    {
        [JsonProperty("installationId")]
        public long InstallationId;

        [JsonProperty("name")]
        public string Name;

        [JsonProperty("centralUnits")]
        public List<CentralUnit> CentralUnits = new List<CentralUnit>();
    }
}
