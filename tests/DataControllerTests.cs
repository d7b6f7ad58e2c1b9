/*
 * Checks DataController's lookups directly: infection filtering against a swapped-in list, and the
 * short-name and colour tables with their fallbacks for names they do not hold.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xunit;
using GPAntibiotics;

namespace GPAntibiotics.Tests
{
    /// <summary>The DataController rules that the list pages rest on.</summary>
    public class DataControllerTests
    {
        [Fact]
        public void InfectionsMatchAgeAndSystemExactly()
        {
            var loaded = DataController.Infections;
            try
            {
                // Only the first row matches Age and System exactly; c and a differ from it only
                // by letter case, so they show whether matching ignores case.
                DataController.Infections = new List<Infection> {
                    new Infection { Age = "Adult", System = "Meningitis", InfectionName = "b" },
                    new Infection { Age = "adult", System = "Meningitis", InfectionName = "c" },
                    new Infection { Age = "Adult", System = "meningitis", InfectionName = "a" },
                    new Infection { Age = "Child", System = "Meningitis", InfectionName = "d" },
                };

                // All systems drops the System test but keeps the Age test: a and b pass, c fails
                // on lower-case age, d on Child. The expected order a then b is not the list's
                // order b then a.
                Assert.Equal(new[] { "a", "b" }, DataController.infectionsForSystem(new System { DisplayName = "All systems" }, true).Select(i => i.InfectionName));
                Assert.Equal(new[] { "b" }, DataController.infectionsForSystem(new System { DisplayName = "Meningitis" }, true).Select(i => i.InfectionName));
                // With false the Age sought is not Adult, and no row has System HIV, so the result
                // is an empty sequence rather than null.
                Assert.Empty(DataController.infectionsForSystem(new System { DisplayName = "HIV" }, false));
            }
            finally
            {
                // Infections is static and read by every page, so the loaded list goes back even
                // when an assert fails.
                DataController.Infections = loaded;
            }
        }

        [Fact]
        public void ShortNamesAndColoursFallBackForUnlistedSystems()
        {
            // A listed full name maps to its abbreviation, and an unlisted one comes back
            // unchanged.
            Assert.Equal("CNS", DataController.shortNameForSystem("Central Nervous System Infection"));
            Assert.Equal("Tonsillitis", DataController.shortNameForSystem("Tonsillitis"));
            Assert.Equal(Color.FromHex("6DC0F4"), DataController.colorForSystem("Meningitis"));
            // Colour lookup is case-sensitive: the lower-case name and null both fall back to
            // LightGray.
            Assert.Equal(Color.LightGray, DataController.colorForSystem("meningitis"));
            Assert.Equal(Color.LightGray, DataController.colorForSystem(null));
        }
    }
}
