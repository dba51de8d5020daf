/*
 * Supplies fixed code tables as pairs of parallel string lists, plus a set of numbered response
 * codes. Each public static property calls its private builder, which fills a value list and a
 * name list in step and wraps them in a Tuple, with values as Item1 and names as Item2. Every
 * table starts with an empty-string value labelled NONE. Every read builds new lists, so no state
 * is shared between calls, and a caller may change what it gets without affecting later reads.
 * Values are strings that restart at "1" in each table, so a stored value only has meaning
 * together with the table it came from.
 */
using System;
using System.Collections.Generic;

namespace BelriVik.Library.Helper
{
    public class DohLibraries
    {
        /// <summary>
        /// The numbers are set explicitly from 100 to 104, so casting a member to int gives those
        /// numbers rather than 0 to 4. A member inserted without a value takes the previous
        /// member's number plus one, and could repeat an existing code; for example, one placed
        /// after WebServiceRunning would also be 101.
        /// </summary>
        public enum ReponseCode
        {
            WebServiceRunning = 100,
            WebServiceIsUnderMaintenance = 101,
            WebServiceAuthenticationFailed = 102,
            ErrorInvalidParameter = 103,//missing mandatory field(s)
            Sucess = 104

        }

        /// <summary>
        /// Nothing is cached in a field, so two reads give two separate Tuple instances. Their
        /// lists hold equal content but are different objects, and a reference comparison between
        /// them reports them as different.
        /// </summary>
        public static Tuple<List<String>, List<String>> RTService
        {
            get { return GetRTService(); }
        }


        /// <summary>
        /// Builds eight entries, and the values skip "6". From position 6 on, the value is one more
        /// than the index: index 6 holds "7" (PATHOLOGIC) and index 7 holds "8" (NON-PATHOLOGIC). A
        /// lookup should therefore find the value with IndexOf on Item1 and read Item2 at that
        /// index, not parse the value as a position.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRTService()
        {
            List<string> _RTServiceValue = new List<string>();
            List<string> _RTServiceName = new List<string>();

            // Add Data
            _RTServiceValue.Add("");
            // Index 0 pairs the empty value with NONE in every table here, so position 0 is never
            // a real choice and real entries begin at index 1.
            _RTServiceName.Add("NONE");

            _RTServiceValue.Add("1");
            _RTServiceName.Add("MEDICINE");

            _RTServiceValue.Add("2");
            _RTServiceName.Add("OBSTETRICS");

            _RTServiceValue.Add("3");
            _RTServiceName.Add("PEDIATRICS");

            _RTServiceValue.Add("4");
            _RTServiceName.Add("PEDIA");

            _RTServiceValue.Add("5");
            _RTServiceName.Add("ADULT");

            // Value "6" is absent, so from here on the pairing between value and position shifts
            // by one.
            _RTServiceValue.Add("7");
            _RTServiceName.Add("PATHOLOGIC");

            _RTServiceValue.Add("8");
            _RTServiceName.Add("NON-PATHOLOGIC");


            // Both lists hold eight items. An Add to one list without the matching Add to the
            // other would shift every later pairing and leave the counts unequal.
            Tuple<List<String>, List<String>> _RTService = new Tuple<List<String>, List<String>>(_RTServiceValue, _RTServiceName);


            return _RTService;
        }

        /// <summary>
        /// Follows the same pattern as RTService: a new table is built on every read.
        /// </summary>
        public static Tuple<List<String>, List<String>> RQMphilhealth
        {
            get { return GetRQMphilhealth(); }
        }


        /// <summary>
        /// Three entries. Here each non-empty value equals its index, for example "2" at index 2 is
        /// ADVANCED PARTICIPATION.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRQMphilhealth()
        {
            List<string> _RQMphilhealthValue = new List<string>();
            List<string> _RQMphilhealthName = new List<string>();

            // Add Data
            _RQMphilhealthValue.Add("");
            _RQMphilhealthName.Add("NONE");

            _RQMphilhealthValue.Add("1");
            _RQMphilhealthName.Add("BASIC PARTICIPATION");

            _RQMphilhealthValue.Add("2");
            _RQMphilhealthName.Add("ADVANCED PARTICIPATION");


            Tuple<List<String>, List<String>> _RQMphilhealth = new Tuple<List<String>, List<String>>(_RQMphilhealthValue, _RQMphilhealthName);


            return _RQMphilhealth;
        }

        public static Tuple<List<String>, List<String>> RQManagement
        {
            get { return GetRQManagement(); }
        }


        /// <summary>
        /// Five entries, with values "1" to "4" at indexes 1 to 4 and no gaps.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRQManagement()
        {
            List<string> _RQManagementValue = new List<string>();
            List<string> _RQManagementName = new List<string>();

            // Add Data
            _RQManagementValue.Add("");
            _RQManagementName.Add("NONE");

            _RQManagementValue.Add("1");
            _RQManagementName.Add("ISO CERTIFIED");

            _RQManagementValue.Add("2");
            _RQManagementName.Add("INTERNATIONAL ACCREDITATION");

            _RQManagementValue.Add("3");
            _RQManagementName.Add("PHILHEALTH ACCREDITATION");

            _RQManagementValue.Add("4");
            _RQManagementName.Add("PCAHO");


            // The tuple holds the two lists, five items each, with value and name paired by index.
            Tuple<List<String>, List<String>> _RQManagement = new Tuple<List<String>, List<String>>(_RQManagementValue, _RQManagementName);


            return _RQManagement;
        }

        public static Tuple<List<String>, List<String>> RServiceCap
        {
            get { return GetRServiceCap(); }
        }


        /// <summary>
        /// Four entries. "3" maps to INFIRMARY and sits at index 3.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRServiceCap()
        {
            List<string> _RServiceCapValue = new List<string>();
            List<string> _RServiceCapName = new List<string>();

            // Add Data
            _RServiceCapValue.Add("");
            _RServiceCapName.Add("NONE");

            _RServiceCapValue.Add("1");
            _RServiceCapName.Add("GENERAL");

            _RServiceCapValue.Add("2");
            _RServiceCapName.Add("SPECIALTY");

            _RServiceCapValue.Add("3");
            _RServiceCapName.Add("INFIRMARY");


            Tuple<List<String>, List<String>> _RServiceCap = new Tuple<List<String>, List<String>>(_RServiceCapValue, _RServiceCapName);


            return _RServiceCap;
        }

        public static Tuple<List<String>, List<String>> RScGeneral
        {
            get { return GetRScGeneral(); }
        }


        /// <summary>
        /// Four entries. Each name carries the same number as its value string, so value "2" is
        /// LEVEL 2 HOSPITAL at index 2.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRScGeneral()
        {
            List<string> _RScGeneralValue = new List<string>();
            List<string> _RScGeneralName = new List<string>();

            // Add Data
            _RScGeneralValue.Add("");
            _RScGeneralName.Add("NONE");

            _RScGeneralValue.Add("1");
            _RScGeneralName.Add("LEVEL 1 HOSPITAL");

            _RScGeneralValue.Add("2");
            _RScGeneralName.Add("LEVEL 2 HOSPITAL");

            _RScGeneralValue.Add("3");
            _RScGeneralName.Add("LEVEL 3 HOSPITAL");


            Tuple<List<String>, List<String>> _RScGeneral = new Tuple<List<String>, List<String>>(_RScGeneralValue, _RScGeneralName);


            return _RScGeneral;
        }

        public static Tuple<List<String>, List<String>> RScSpecialty
        {
            get { return GetRScSpecialty(); }
        }


        /// <summary>
        /// Five entries. OTHERS, at value "4", is the last item.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRScSpecialty()
        {
            List<string> _RScSpecialtyValue = new List<string>();
            List<string> _RScSpecialtyName = new List<string>();

            // Add Data
            _RScSpecialtyValue.Add("");
            _RScSpecialtyName.Add("NONE");

            _RScSpecialtyValue.Add("1");
            _RScSpecialtyName.Add("TREATS A PARTICULAR DISEASE");

            _RScSpecialtyValue.Add("2");
            _RScSpecialtyName.Add("TREATS A PARTICULAR ORGAN");

            _RScSpecialtyValue.Add("3");
            _RScSpecialtyName.Add("TREATS A PARTICULAR CLASS OF PATIENTS");

            _RScSpecialtyValue.Add("4");
            _RScSpecialtyName.Add("OTHERS");


            Tuple<List<String>, List<String>> _RScSpecialty = new Tuple<List<String>, List<String>>(_RScSpecialtyValue, _RScSpecialtyName);


            return _RScSpecialty;
        }

        public static Tuple<List<String>, List<String>> RTCapability
        {
            get { return GetRTCapability(); }
        }


        /// <summary>
        /// Three entries: the NONE row plus values "1" and "2".
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRTCapability()
        {
            List<string> _RTCapabilityValue = new List<string>();
            List<string> _RTCapabilityName = new List<string>();

            // Add Data
            _RTCapabilityValue.Add("");
            _RTCapabilityName.Add("NONE");

            _RTCapabilityValue.Add("1");
            _RTCapabilityName.Add("TRAUMA CAPABLE");

            _RTCapabilityValue.Add("2");
            _RTCapabilityName.Add("TRAUMA RECEIVING");


            Tuple<List<String>, List<String>> _RTCapability = new Tuple<List<String>, List<String>>(_RTCapabilityValue, _RTCapabilityName);


            return _RTCapability;
        }

        public static Tuple<List<String>, List<String>> RNOwnership
        {
            get { return GetRNOwnership(); }
        }


        /// <summary>
        /// Three entries: NONE, then "1" for GOVERNMENT and "2" for PRIVATE.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRNOwnership()
        {
            List<string> _RNOwnershipValue = new List<string>();
            List<string> _RNOwnershipName = new List<string>();

            // Add Data
            _RNOwnershipValue.Add("");
            _RNOwnershipName.Add("NONE");

            _RNOwnershipValue.Add("1");
            _RNOwnershipName.Add("GOVERNMENT");

            _RNOwnershipValue.Add("2");
            _RNOwnershipName.Add("PRIVATE");


            Tuple<List<String>, List<String>> _RNOwnership = new Tuple<List<String>, List<String>>(_RNOwnershipValue, _RNOwnershipName);


            return _RNOwnership;
        }

        public static Tuple<List<String>, List<String>> RNoGovernment
        {
            get { return GetRNoGovernment(); }
        }


        /// <summary>
        /// Four entries with values "1" to "3" at matching indexes. The last name includes
        /// parentheses, so code that splits or matches names must allow for them.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRNoGovernment()
        {
            List<string> _RNoGovernmentValue = new List<string>();
            List<string> _RNoGovernmentName = new List<string>();

            // Add Data
            _RNoGovernmentValue.Add("");
            _RNoGovernmentName.Add("NONE");

            _RNoGovernmentValue.Add("1");
            _RNoGovernmentName.Add("NATIONAL");

            _RNoGovernmentValue.Add("2");
            _RNoGovernmentName.Add("LOCAL");

            _RNoGovernmentValue.Add("3");
            _RNoGovernmentName.Add("STATE UNIVERSITIES AND COLLEGES (SUCs)");


            Tuple<List<String>, List<String>> _RNoGovernment = new Tuple<List<String>, List<String>>(_RNoGovernmentValue, _RNoGovernmentName);


            return _RNoGovernment;
        }

        public static Tuple<List<String>, List<String>> RNoGNational
        {
            get { return GetRNoGNational(); }
        }


        /// <summary>
        /// Five entries. Several names contain slashes and hyphens with spaces around them, so
        /// these names should be compared whole, exactly as written.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRNoGNational()
        {
            List<string> _RNoGNationalValue = new List<string>();
            List<string> _RNoGNationalName = new List<string>();

            // Add Data
            _RNoGNationalValue.Add("");
            _RNoGNationalName.Add("NONE");

            _RNoGNationalValue.Add("1");
            _RNoGNationalName.Add("DOH RETAINED / RENATIONALIZED");

            _RNoGNationalValue.Add("2");
            _RNoGNationalName.Add("DILG - PNP");

            _RNoGNationalValue.Add("3");
            _RNoGNationalName.Add("DND - AFP");

            _RNoGNationalValue.Add("4");
            _RNoGNationalName.Add("DOJ");


            Tuple<List<String>, List<String>> _RNoGNational = new Tuple<List<String>, List<String>>(_RNoGNationalValue, _RNoGNationalName);


            return _RNoGNational;
        }

        public static Tuple<List<String>, List<String>> RNogLocal
        {
            get { return GetRNogLocal(); }
        }


        /// <summary>
        /// Four entries: NONE, then PROVINCE, CITY and MUNICIPALITY at values "1" to "3".
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRNogLocal()
        {
            List<string> _RNogLocalValue = new List<string>();
            List<string> _RNogLocalName = new List<string>();

            // Add Data
            _RNogLocalValue.Add("");
            _RNogLocalName.Add("NONE");

            _RNogLocalValue.Add("1");
            _RNogLocalName.Add("PROVINCE");

            _RNogLocalValue.Add("2");
            _RNogLocalName.Add("CITY");

            _RNogLocalValue.Add("3");
            _RNogLocalName.Add("MUNICIPALITY");


            Tuple<List<String>, List<String>> _RNogLocal = new Tuple<List<String>, List<String>>(_RNogLocalValue, _RNogLocalName);


            return _RNogLocal;
        }

        public static Tuple<List<String>, List<String>> RNoPrivate
        {
            get { return GetRNoPrivate(); }
        }


        /// <summary>
        /// Nine entries, the largest table in this class. Values "1" to "8" have no gaps, so each
        /// value equals its index. The name ISO CERTIFIED also appears in RQManagement, where its
        /// value is "1" rather than "8", so a name alone cannot show which table or value it
        /// belongs to.
        /// </summary>
        private static Tuple<List<String>, List<String>> GetRNoPrivate()
        {
            List<string> _RNoPrivateValue = new List<string>();
            List<string> _RNoPrivateName = new List<string>();

            // Add Data
            _RNoPrivateValue.Add("");
            _RNoPrivateName.Add("NONE");

            _RNoPrivateValue.Add("1");
            _RNoPrivateName.Add("SINGLE PROPRIETORSHIP");

            _RNoPrivateValue.Add("2");
            _RNoPrivateName.Add("PARTNERSHIP");

            _RNoPrivateValue.Add("3");
            _RNoPrivateName.Add("CORPORATION");

            _RNoPrivateValue.Add("4");
            _RNoPrivateName.Add("RELIGIOUS");

            _RNoPrivateValue.Add("5");
            _RNoPrivateName.Add("CIVIC ORGANIZATION");

            _RNoPrivateValue.Add("6");
            _RNoPrivateName.Add("FOUNDATION");

            _RNoPrivateValue.Add("7");
            _RNoPrivateName.Add("COOPERATIVE");

            _RNoPrivateValue.Add("8");
            _RNoPrivateName.Add("ISO CERTIFIED");


            // Item1 and Item2 both hold nine items. A new entry must be added to both lists at the
            // same point to keep every pair aligned.
            Tuple<List<String>, List<String>> _RNoPrivate = new Tuple<List<String>, List<String>>(_RNoPrivateValue, _RNoPrivateName);


            return _RNoPrivate;
        }
    }
}
