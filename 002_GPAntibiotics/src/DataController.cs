/*
 * Loads the antibiotic guidance from a JSON file embedded in the assembly, keeps it in static
 * lists and answers the filtering queries made by the pages. LoadJsonData must be called before
 * infectionsForSystem or the system lists are used, since all three static fields are null until
 * then. Adult and child lists of body systems are derived from the loaded infections, and each is
 * headed by an "All systems" entry that infectionsForSystem treats as "no system filter". Short
 * labels and colours are looked up by a system's full name, both by the System type and by
 * Infection's derived properties.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Reflection;
using Xamarin.Forms;

namespace GPAntibiotics {
    /// <summary>
    /// Every member apart from the empty constructor is static, so the class works as shared
    /// process-wide state.
    /// </summary>
    public class DataController {
        public DataController() {
        }

        /// <summary>
        /// Every infection row in file order, across both age groups.
        /// </summary>
        public static List<Infection> Infections;
        /// <summary>
        /// Distinct system names among adult rows, sorted, with the "All systems" entry first.
        /// </summary>
        public static List<System> AdultSystems;
        public static List<System> ChildSystems;

        public static void LoadJsonData() {
            // Embedded resource names take the form namespace plus file name; if no resource
            // matches, GetManifestResourceStream returns null and the StreamReader constructor
            // throws ArgumentNullException.
            string filename = "GPAntibiotics.gpabxdata20220712.json";

            // This placeholder instance is replaced by the deserialised object inside the using
            // block.
            var infectionList = new InfectionList();
            using (var fileReader = new global::System.IO.StreamReader(typeof(MainPage).GetTypeInfo().Assembly.GetManifestResourceStream(filename))) {
                // Field mapping relies on the JsonProperty attributes on InfectionList and
                // Infection.
                infectionList = JsonConvert.DeserializeObject<InfectionList>(fileReader.ReadToEnd());
            }
            Infections = infectionList.infections;

            // GroupBy followed by First keeps one row per distinct system name before sorting; for
            // example, systems "Urinary Tract Infection", "Central Nervous System Infection",
            // "Urinary Tract Infection" yield two entries with the Central Nervous System one
            // first.
            AdultSystems = Infections
                        .Where(x => x.Age == "Adult")
                        .GroupBy(x => x.System)
                        .Select(grp => grp.First())
                        .OrderBy(x => x.System)
                        .Select(e => new System() { DisplayName = e.System })
                        .ToList();
            // Inserted after sorting so the entry stays at index 0 whatever its alphabetical
            // position; its DisplayName is the exact string infectionsForSystem compares against.
            AdultSystems.Insert(0, new System() { DisplayName = "All systems" });

            // Same derivation for "Child" rows; a row whose Age is neither "Adult" nor "Child"
            // appears in neither list.
            ChildSystems = Infections
                        .Where(x => x.Age == "Child")
                        .GroupBy(x => x.System)
                        .Select(grp => grp.First())
                        .OrderBy(x => x.System)
                        .Select(e => new System() { DisplayName = e.System })
                        .ToList();
            ChildSystems.Insert(0, new System() { DisplayName = "All systems" });
        }

        /// <summary>
        /// Filters by age group and, unless the "All systems" entry is passed, by exact system
        /// name, then sorts by infection name; for example, a system named "Meningitis" with adult
        /// false returns only child rows whose System is exactly "Meningitis". The system argument
        /// must not be null.
        /// </summary>
        public static List<Infection> infectionsForSystem(System system, bool adult) {                
            if (system.DisplayName == "All systems") {
                return Infections
                    .Where(x => x.Age == (adult ? "Adult" : "Child"))
                    .OrderBy(x => x.InfectionName)
                    .ToList();
            } else {
                return Infections
                    .Where(x => x.Age == (adult ? "Adult" : "Child"))
                    .Where(x => x.System == system.DisplayName)
                    .OrderBy(x => x.InfectionName)
                    .ToList();
            }
        }

        /// <summary>
        /// Maps a full system name to a shorter label; several entries map to themselves, which
        /// gives the same result as the fallback in shortNameForSystem.
        /// </summary>
        public static Dictionary<string, string> ReplacementSystemNames = new Dictionary<string, string>() {
            { "Central Nervous System Infection", "CNS" },
            { "Gastro-Intestinal Tract Infection", "GI" },
            { "Genital Tract Infections", "Genital Tract" },
            { "Infections where specialist advice is always recommended", "Specialist Advice" },
            { "Lower Respiratory Tract Infection", "LRTI" },
            { "Skin / Soft Tissue Infections", "Skin / Soft Tissue" },
            { "Upper Respiratory Tract Infection", "URTI" },
            { "Urinary Tract Infection", "UTI" },
            { "HIV", "HIV" },
            { "Immunocompromised", "Immunocompromised" },
            { "Tropical Infections", "Tropical Infections" },
            { "Dental Infections", "Dental Infections" },
            { "Meningitis", "Meningitis" },
            { "Infections Where Specialist Advice is Always Required", "Infections Where Specialist Advice is Always Required" }
        };

        /// <summary>
        /// Returns the mapped label, or the input unchanged when it has no entry: "Urinary Tract
        /// Infection" gives "UTI", while an unlisted name comes back as is. A null name throws from
        /// ContainsKey.
        /// </summary>
        public static string shortNameForSystem(string systemName) {
            if (ReplacementSystemNames.ContainsKey(systemName)) {
                return ReplacementSystemNames[systemName];
            }
            return systemName;
        }

        /// <summary>
        /// Chooses a colour by exact full system name; two respiratory and gastro-intestinal
        /// systems share one colour, the two genital tract names share another, and any unmatched
        /// name, including null, falls to the default light grey.
        /// </summary>
        public static Color colorForSystem(string systemName) {
            switch (systemName) {
                case "Upper Respiratory Tract Infection":
                    return Color.FromHex("f2ab55");
                case "Lower Respiratory Tract Infection":
                    return Color.FromHex("fdf665");
                case "Urinary Tract Infection":
                    return Color.FromHex("f09d9b");
                case "Central Nervous System Infection":
                    return Color.FromHex("94d3f3");
                case "Gastro-Intestinal Tract Infection":
                    return Color.FromHex("fdf665");
                case "Genital Tract Infections":
                    return Color.FromHex("6cba4d");
                case "Genital Tract Infections - UK":
                    return Color.FromHex("6cba4d");
                case "Skin / Soft Tissue Infections":
                    return Color.FromHex("a9afd3");
                case "Infections Where Specialist Advice is Always Required":
                    return Color.FromHex("b15064");
                case "Dental Infections":
                    return Color.FromHex("daeec9");
                case "Meningitis":
                    return Color.FromHex("6DC0F4");
                default:
                    return Color.LightGray;
            }
        }
    }

    /// <summary>
    /// Declaring a type named System here shadows the System namespace inside GPAntibiotics, which
    /// is why the stream reader above is written with the global:: prefix. ShortName and Color are
    /// recomputed from DisplayName on every read.
    /// </summary>
    public class System {
        public string DisplayName { get; set; }
        public string ShortName { get { return DataController.shortNameForSystem(DisplayName); } }
        public Color Color { get { return DataController.colorForSystem(DisplayName); }  }
    }

    /// <summary>
    /// Root of the JSON document: a single "infections" array.
    /// </summary>
    public class InfectionList {
        [JsonProperty("infections")]
        public List<Infection> infections { get; set; }
    }

    public class Infection {

        [JsonProperty("age")]
        public string Age { get; set; }

        [JsonProperty("system")]
        public string System { get; set; }

        /// <summary>
        /// Derived from System on each read, so it is not part of the JSON mapping.
        /// </summary>
        public string SystemShortName { get { return DataController.shortNameForSystem(this.System); } }

        [JsonProperty("infection")]
        public string InfectionName { get; set; }

        [JsonProperty("firstline")]
        public string FirstLine { get; set; }

        [JsonProperty("secondline")]
        public string SecondLine { get; set; }

        [JsonProperty("penallergy")]
        public string PenAllergy { get; set; }

        [JsonProperty("duration")]
        public string Duration { get; set; }

        [JsonProperty("comments")]
        public string Comments { get; set; }

        /// <summary>
        /// Also derived on each read, through the same colour lookup used by the System type.
        /// </summary>
        public Color SystemColor { get { return DataController.colorForSystem(this.System); } }
    }

}
