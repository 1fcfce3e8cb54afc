/*
 * Holds the program's shared fixed values in one static class: negative integer failure codes
 * grouped into blocks that do not overlap, a byte-backed enum that picks an export format, and a
 * licence text for display. Nothing here runs logic or keeps mutable state, and callers read the
 * values directly. The int codes are const, so C# copies their numbers into every assembly that
 * uses them when that assembly is compiled, and a renumbered code reaches those callers only after
 * they are rebuilt. Disclaimer is static readonly instead, so callers read it from this class at
 * run time rather than holding their own copy.
 */
namespace SsInboundController
{
    /// <summary>
    /// Constants
    /// </summary>
    public static class Constants
    {
        #region LRRP

        /// <summary>
        /// XNL/XCMP failure codes sit in the range -200 to -195. Every code in this class must stay
        /// distinct, because Util.ErrorMessage switches on them and C# rejects duplicate case labels
        /// at compile time.
        /// </summary>
        public const int XNL_XCMP_UNKNOWN_ERROR = -200;
        /// <summary>
        /// -199 is one step above the block's floor of -200. The six XNL/XCMP values are each one
        /// apart and fill -200 to -195 with no gaps, so among the codes in this class a value c is
        /// an XNL/XCMP code exactly when -200 &lt;= c &lt;= -195: -199 passes that test and -400
        /// does not.
        /// </summary>
        public const int XNL_XCMP_INVALID_PARAMETER_ERROR = -199;
        /// <summary>
        /// -198 sits inside the block. A new XNL/XCMP code placed at -201 or below, or above -195,
        /// would widen the span that any range test over this block has to cover.
        /// </summary>
        public const int XNL_XCMP_RADIO_ALREADY_CONNECTED_ERROR = -198;
        /// <summary>
        /// Every code in this class is negative, this one (-197) included. None of them can equal 0
        /// or a positive number, so a plain sign test separates all of them from non-negative
        /// values.
        /// </summary>
        public const int XNL_XCMP_CONNECTION_ERROR = -197;
        /// <summary>
        /// -196 and -195 are adjacent. A caller that is off by one still lands inside the XNL/XCMP
        /// block, so only a comparison against the exact constant, not against the range, tells
        /// these two codes apart.
        /// </summary>
        public const int XNL_XCMP_NO_REPLY_ERROR = -196;
        /// <summary>
        /// -195 is the top of the block and the only XNL/XCMP name without the _ERROR suffix. It
        /// still sits in the same numeric range, so grouping by range treats it like the other
        /// five.
        /// </summary>
        public const int XNL_XCMP_RESPONSE_TIME_EXCEEDED = -195;

        /// <summary>
        /// LRRP failure codes. Most sit between -496 and -487, with -400 for unknown LRRP failures.
        /// None of them overlaps the XNL/XCMP range.
        /// </summary>
        public const int LRRP_INVALID_PARAMETER_ERROR = -496;
        /// <summary>
        /// The LRRP codes step by two from -496 up to -490 (-496, -494, -492, -490), leaving -495,
        /// -493 and -491 without a name. From -490 they run one apart up to -487.
        /// </summary>
        public const int LRRP_NOT_CONNECTED_ERROR = -494;
        /// <summary>
        /// -492 is the third of the two-apart codes. A gap value such as -493 that arrives from
        /// elsewhere matches no constant in this class, even though it falls between -496 and -487.
        /// </summary>
        public const int LRRP_MESSAGE_NOT_FOUND_ERROR = -492;
        /// <summary>
        /// -490 is where the spacing changes from two to one. The next code is -489, and the block
        /// ends three steps later at -487.
        /// </summary>
        public const int LRRP_SEND_IMMEDIATE_REQUEST_ERROR = -490;
        /// <summary>
        /// -489 lies inside the span -496 &lt;= c &lt;= -487. A range test over that span counts it
        /// as LRRP, together with the three unnamed gap values.
        /// </summary>
        public const int LRRP_SOCKET_SEND_DATA_ERROR = -489;
        /// <summary>
        /// -488 and -487 are the two highest values of the main LRRP block. They are 287 below the
        /// XNL/XCMP ceiling of -195 (for -488, 293 below), so the two groups stay well apart
        /// numerically.
        /// </summary>
        public const int LRRP_MBXML_REPORT_UNKNOWN_ERROR = -488;
        /// <summary>
        /// -487 is the top of the main LRRP block. Like -195 at the top of the XNL/XCMP block, it
        /// is the one name in its run without an _ERROR suffix, but it still falls inside the -496
        /// to -487 span.
        /// </summary>
        public const int LRRP_GPS_SIGNAL_LOST = -487;
        /// <summary>
        /// -400 lies 87 above the main LRRP block's top of -487 and 200 below the XNL/XCMP floor of
        /// -200. A range test of -496 to -487 misses it, so it has to be checked on its own, and
        /// the values from -486 to -401 have no name here.
        /// </summary>
        public const int LRRP_UNKNOWN_ERROR = -400;
        /// <summary>
        /// -1 lies outside both ranges, so a generic negative result of -1 is reported as an LRRP
        /// connection error.
        /// </summary>
        public const int LRRP_CONNECTION_ERROR = -1;

        #endregion

        #region File Format

        /// <summary>
        /// The enum is byte-backed, so any new export format must fit in 0 to 255. Existing numbers
        /// should be kept if a value is ever stored as a number.
        /// </summary>
        public enum OUTPUT_FORMAT : byte
        {
            /// <summary>
            /// KML = 0 is the enum's zero value. default(OUTPUT_FORMAT), an unassigned field of
            /// this type and a new array element all read as KML unless set to something else.
            /// </summary>
            KML = 0,
            /// <summary>
            /// Casting any byte to OUTPUT_FORMAT compiles and runs, so (OUTPUT_FORMAT)3 is a legal
            /// value that names no member. Enum.IsDefined returns false for it, and a switch over
            /// the three members sends it to the default branch, if there is one.
            /// </summary>
            GPX = 1,
            /// <summary>
            /// CSV = 2 is the highest member. ToString() on a defined member returns its name, for
            /// example "CSV", while an undefined value such as 3 returns "3", so code that maps
            /// format names to files gets a bare number for anything outside 0 to 2.
            /// </summary>
            CSV = 2
        }

        #endregion

        #region Disclaimer

        /// <summary>
        /// Licence text shown to the user. Lines are joined with "\r\n" so Windows text controls
        /// break them correctly, and "\t" indents the clause numbers. The text uses typographic
        /// quotes, so any file or control it is written to must handle non-ASCII characters.
        /// </summary>
        public static readonly string Disclaimer =
            "PRITATRO SOLUTIONS, INC.\r\n" +
                "END USER LICENSE AGREEMENT\r\n" +
                "\r\n" +
                "Pritatro Solutions, Inc. (“Pritatro”) is willing to license its GARLEVIK SITE SURVEY " +
                "Software and any accompanying documentation to you only on the condition that you accept " +
                "all the terms in this End User License Agreement (“Agreement”).\r\n" +
                "\r\n" +
                "IMPORTANT: READ THE FOLLOWING TERMS AND CONDITIONS BEFORE USING THE ACCOMPANYING PRODUCTS.\r\n" +
                "\r\n" +
                "1.\tDefinitions. In this Agreement, the word “Software” refers to the set of instructions for " +
                "computers, in executable form and in any media, (which may include diskette, CD-ROM, downloadable " +
                "internet, hardware, or firmware) licensed to you. The word “Documentation” refers to electronic " +
                "or printed manuals and accompanying instructional aids licensed to you. The word “Product” refers " +
                "to the specific combination of Software and Documentation that you have licensed and which has been " +
                "provided to you under the terms of this Agreement.\r\n" +
                "\r\n" +
                "2. \tGrant of License. Pritatro grants you (“Licensee” or “you”) a personal, worldwide, nonexclusive," +
                " nonassignable, nontransferable license to use the Product subject to the Conditions of Use set forth in" +
                " Section 3 below and the terms and conditions of this Agreement. Any terms or conditions appearing on the " +
                "face or reverse side of any purchase order, purchase order acknowledgment or other order document that are " +
                "different from, or in addition to, the terms of this Agreement will not be binding on the parties, even if payment is accepted.\r\n" +
                "\r\n" +
                "3.\tConditions of Use. Any use of the Product outside of the conditions set forth in this Agreement is " +
                "strictly prohibited and will be deemed a breach of this Agreement.\r\n" +
                "\r\n" +
                "3.1\tOnly you, your employees or agents may use the Product. You will take all necessary steps to " +
                "insure that your employees and agents abide by the terms of this Agreement.\r\n" +
                "\r\n" +
                "3.2\tYou will use the Product: (i) only for your internal business purposes; (ii) only as described in " +
                "the Product; and (iii) in strict accordance with this Agreement.\r\n" +
                "\r\n" +
                "3.3\tYou may install and use the Product on client workstations, provided that the use is in conformance with the terms set forth in this Agreement.\r\n" +
                "\r\n" +
                "3.4\tPortions of the Product are protected by United States copyright laws, international treaty provisions," +
                " and other applicable laws. Therefore, you must treat the Product like any other copyrighted material (e.g." +
                ", a book or musical recording) except that you may either: (i) make one (1) copy of the transportable part " +
                "of the Product (which typically is supplied on diskette, CD-ROM, or downloadable internet), solely for back-" +
                "up purposes; or (ii) copy the transportable part of the Product to a PC hard disk, provided you keep the " +
                "original solely for back-up purposes. If the Documentation is in printed form, it may not be copied. If the" +
                " Documentation is in electronic form, you may print out one (1) copy, which then may not be copied. With" +
                " regard to the copy made for backup or archival purposes, you agree to reproduce any Pritatro copyright " +
                "notice, and other proprietary legends appearing thereon. Such copyright notice(s) may appear in any of" +
                " several forms, including machine-readable form, and you agree to reproduce such notice in each form in" +
                " which it appears, to the extent it is physically possible to do so. Unauthorized duplication of the " +
                "Software or Documentation constitutes copyright infringement, and in the United States is punishable " +
                "in federal court by fine and imprisonment.\r\n" +
                "\r\n" +
                "3.5\tYou will not transfer, directly or indirectly, any product, technical data or software to any country " +
                "for which the United States Government requires an export license or other governmental approval without " +
                "first obtaining such license or approval.\r\n" +
                "\r\n" +
                "4.\tTitle; Restrictions. If you transfer possession of any copy of the Product to another party outside of " +
                "the terms of this agreement, your license is automatically terminated. Title and copyrights to the Product and any " +
                "copies made by you remain with Pritatro and its licensors. You will not, and will not permit others to: (i) modify, " +
                "translate, decompile, bootleg, reverse engineer, disassemble, or extract the inner workings of the Software or " +
                "Documentation; (ii) copy the look-and-feel or functionality of the Software or Documentation; (iii) remove any proprietary " +
                "notices, marks, labels, or logos from the Software or Documentation; (iv) rent or transfer all or some of the Software or " +
                "Documentation to any other party without Pritatro’s prior written consent; or (v) utilize any computer software or hardware" +
                " which is designed to defeat any copy protection device, should the Product be equipped with such a protection device. If the " +
                "Product is provided on multiple types of media (such as diskette, CD-ROM, downloadable internet), then you will only use the " +
                "medium which best meets your specific needs, and will not loan, rent, lease, or transfer the other media contained in the package " +
                "without Pritatro’s written consent. Unauthorized copying of the Software or Documentation, or failure to comply with any of the " +
                "provisions of this Agreement, will result in automatic termination of this license.\r\n" +
                "\r\n" +
                "5.\tConfidentiality. You will preserve the confidentiality of the Product in the same manner that your protect your own " +
                "confidential information and, in any event, with at least reasonable and prudent care. Accordingly, you will limit access " +
                "to the Product to those of your employees and agents who need to use the Product for your internal business purposes, and " +
                "you will take appropriate action with those employees and agents to preserve the confidentiality of the Product." +
                "\r\n\r\n" +
                "You have no obligation to preserve the confidentiality of any proprietary information that: " +
                "(i) was in the public domain at the time of disclosure; (ii) entered the public domain through no fault of yours; (iii) was" +
                " given to you free of any obligation to keep it confidential; (iv) is independently developed by you; or (v) is disclosed" +
                " as required by law provided that you notify Pritatro prior to such disclosure and provide Pritatro with a reasonable " +
                "opportunity to respond.\r\n" +
                "\r\n" +
                "6.\tRight to Use Pritatro’s Name. Except as required in Section 3.4 above, you will not, during the term of this Agreement " +
                "or thereafter, use any trademark, of Pritatro, or any word or symbol likely to be confused with any Pritatro trademark, either" +
                " alone or in any combination with another word or words.\r\n" +
                "\r\n" +
                "7.\tMaintenance and Support. Pritatro is not responsible for maintenance or support of the Software under this Agreement." +
                " By accepting the license granted under this Agreement, you agree that Pritatro will be under no obligation to provide any support, " +
                "maintenance or service in connection with the Software. Any maintenance and support of the Software and equipment " +
                "on which it resides will be provided under the terms of a separate agreement.\r\n" +
                "\r\n" +
                "8.\tDisclaimer. PRITATRO PROVIDES THE SOFTWARE “AS IS” AND EXPRESSLY DISCLAIMS ALL WARRANTIES OF ANY KIND, WHETHER EXPRESS, IMPLIED, " +
                "STATUTORY, OR IN ANY COMMUNICATION WITH YOU." +
                " PRITATRO SPECIFICALLY DISCLAIMS ANY WARRANTY INCLUDING THE IMPLIED WARRANTIES OF MERCHANTABILITY, " +
                "NONINFRINGEMENT, OR FITNESS FOR A PARTICULAR PURPOSE." +
                " PRITATRO DOES NOT WARRANT THAT THE SOFTWARE WILL MEET YOUR REQUIREMENTS, OR THAT THE OPERATION OF THE SOFTWARE WILL BE " +
                "UNINTERRUPTED OR ERROR-FREE, OR THAT DEFECTS IN THE SOFTWARE WILL BE CORRECTED. PRITATRO MAKES NO WARRANTY WITH RESPECT TO " +
                "THE CORRECTNESS, ACCURACY, OR RELIABILITY OF THE SOFTWARE AND DOCUMENTATION." +
                " Some jurisdictions do not allow the exclusion of implied warranties, so the above exclusion may not apply to you.\r\n" +
                "\r\n" +
                "9.\tLimitation of Liability. THE TOTAL LIABILITY OF PRITATRO UNDER THIS AGREEMENT FOR DAMAGES WILL BE LIMITED TO A REFUND BY " +
                "PRITATRO OF AN AMOUNT NOT TO EXCEED ONE HUNDRED UNITED STATES DOLLARS ($100)." +
                " IN NO EVENT WILL PRITATRO OR ANY OF ITS LICENSORS BE LIABLE IN ANY WAY FOR INCIDENTAL, CONSEQUENTIAL, INDIRECT, SPECIAL " +
                "OR PUNITIVE DAMAGES OF ANY NATURE, INCLUDING WITHOUT LIMITATION, LOST BUSINESS PROFITS, OR LIABILITY OR INJURY TO " +
                "THIRD PERSONS, WHETHER FORESEEABLE OR NOT, REGARDLESS OF WHETHER PRITATRO HAS BEEN ADVISED OF THE POSSIBLITY OF SUCH DAMAGES. " +
                "THE LIMITATIONS IN THIS PARAGRAPH WILL APLLY NOTWITHSTANDING ANY FAILURE OF ESSENTIAL PURPOSE OF ANY LIMITED REMEDY. " +
                "Some jurisdictions do not permit limitations of liability for incidental or consequential damages, so the above exclusions may not apply to you.\r\n" +
                "\r\n" +
                "10.\tU.S. Government. If you are acquiring the Product on behalf of any unit or agency of the U.S. Government, the following applies. " +
                "Use, duplication, or disclosure of the Product is subject to the restrictions set forth in subparagraphs (c) (1) and (2) of the" +
                " Commercial Computer Software – Restricted Rights clause at FAR 52.227-19 (JUNE 1987), if applicable, unless being provided to the" +
                " Department of Defense. If being provided to the Department of Defense, use, duplication, or disclosure of the Product is subject to" +
                " the restricted rights set forth in subparagraph (c) (1) (ii) of the Rights in Technical Data and Computer Software clause at DFARS 252." +
                "227-7013 (OCT 1988), if applicable. Software and Documentation may or may not include a Restricted Rights notice, or other notice" +
                " referring specifically to the terms and conditions of this Agreement. The terms and conditions of this Agreement will" +
                " each continue to apply, but only to the extent that such terms and conditions are not inconsistent with the rights provided" +
                " to you under the aforementioned provisions of the FAR and DFARS, as applicable to the particular procuring agency and procurement transaction.\r\n" +
                "\r\n" +
                "11.\tTerm of License. Your right to use the Product began when you clicked the “ACCEPT” button, which constitutes acceptance " +
                "of the terms and conditions in this Agreement, and will continue in perpetuity unless terminated as follows. Your right to use the Product will" +
                " terminate immediately without notice upon a breach of this Agreement by you." +
                " Within thirty (30) days after termination of this Agreement, you will certify to Pritatro in writing that through your best efforts, and to the" +
                " best of your knowledge, the original and all copies, in whole or in part, in any form, of the Software and all related material and Documentation," +
                " have been destroyed, except that, with prior written consent from Pritatro, you may retain one copy for archival or backup purposes." +
                " You may not sublicense, assign or transfer the license or the Products, except as expressly provided in this Agreement. Any attempt to otherwise " +
                "sublicense, assign or transfer any of the rights, duties or obligations hereunder is null and void.\r\n" +
                "\r\n" +
                "12.\tGoverning Law. This Agreement is governed by the laws of the United States of America to the extent that they apply and otherwise by the laws of the State of Illinois.\r\n" +
                "\r\n" +
                "13.\tAssignment. This Agreement may not be assigned or otherwise transferred by you without Pritatro’s prior written consent.\r\n" +
                "\r\n" +
                "14.\tSurvival of Provisions. The parties agree that where the context of any provision indicates an intent that it survives the term of this Agreement, then it will survive.\r\n" +
                "\r\n" +
                "15.\tEntire Agreement. This Agreement contains the parties’ entire agreement regarding your use of the Product and may be amended only in writing signed by both parties, " +
                "except that Pritatro may modify this Agreement as necessary to comply with applicable laws and regulations.\r\n" +
                "\r\n" +
                "16.\tThird Party Software. The Software may contain one or more items of Third-Party Software supplied by other third-party suppliers. The terms of this Agreement govern " +
                "your use of any Third-Party Software UNLESS A SEPARATE THIRD-PARTY SOFTWARE LICENSE IS INCLUDED, IN WHICH CASE YOUR USE OF THE THIRD-PARTY SOFTWARE WILL THEN BE GOVERNED " +
                "BY THE SEPARATE THIRD-PARTY LICENSE.\r\n" +
                "\r\n" +
                "17.\tOpen Source Software. The Software may contain one or more items of Open Source or other Publicly Available Software. For information regarding licenses, acknowledgements," +
                " required copyright notices, and other usage terms, reference the included Legal Notices.\r\n" +
                "\r\n" +
                "PRITATRO, MOTO, PRITATRO SOLUTIONS and the Stylized M logo are trademarks or registered trademarks of Pritatro Trademark Holdings, LLC and are used under license.";

        #endregion
    }
}
