/*
 * Checks the twelve code lists of DohLibraries, each a pair of parallel lists of codes and display
 * names. Every pair must be the same length and start with "" paired with "NONE", and sample codes
 * must map to the expected names.
 */
using System;
using System.Collections.Generic;
using BelriVik.Library.Helper;
using Xunit;

namespace BelriVik.Library.Tests
{
    public class DohLibrariesTests
    {
        [Fact]
        public void EachCodeListPairsItsValuesWithTheirNames()
        {
            var lists = new Dictionary<string, Tuple<List<string>, List<string>>>
            {
                ["RTService"] = DohLibraries.RTService, ["RQMphilhealth"] = DohLibraries.RQMphilhealth,
                ["RQManagement"] = DohLibraries.RQManagement, ["RServiceCap"] = DohLibraries.RServiceCap,
                ["RScGeneral"] = DohLibraries.RScGeneral, ["RScSpecialty"] = DohLibraries.RScSpecialty,
                ["RTCapability"] = DohLibraries.RTCapability, ["RNOwnership"] = DohLibraries.RNOwnership,
                ["RNoGovernment"] = DohLibraries.RNoGovernment, ["RNoGNational"] = DohLibraries.RNoGNational,
                ["RNogLocal"] = DohLibraries.RNogLocal, ["RNoPrivate"] = DohLibraries.RNoPrivate,
            };
            foreach (var list in lists.Values)
            {
                Assert.Equal(list.Item1.Count, list.Item2.Count);
                Assert.Equal("", list.Item1[0]);
                Assert.Equal("NONE", list.Item2[0]);
            }

            // Finds the code's index in Item1 and returns the name at that index in Item2, so "1"
            // in RNOwnership gives "GOVERNMENT". A code missing from the list gives index -1, and
            // the indexer then throws ArgumentOutOfRangeException, failing the test.
            string NameOf(string list, string value) => lists[list].Item2[lists[list].Item1.IndexOf(value)];
            Assert.Equal("GOVERNMENT", NameOf("RNOwnership", "1"));
            Assert.Equal("PRIVATE", NameOf("RNOwnership", "2"));
            Assert.Equal("ISO CERTIFIED", NameOf("RNoPrivate", "8"));
            Assert.Equal("NON-PATHOLOGIC", NameOf("RTService", "8"));
            Assert.Equal("PCAHO", NameOf("RQManagement", "4"));
            Assert.Equal("LEVEL 3 HOSPITAL", NameOf("RScGeneral", "3"));
            Assert.Equal("DND - AFP", NameOf("RNoGNational", "3"));
            Assert.Equal("MUNICIPALITY", NameOf("RNogLocal", "3"));
        }
    }
}
