/*
 * Defines the validation error codes for journals: one enum for problems on a single journal item
 * and one for problems on a whole journal. Each code is a separate bit, so several problems can be
 * carried together in one value.
 */
using System;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Book
{
    /// <summary>
    /// Being flags, a validator can OR item problems together. For example, InvalidAccount |
    /// InvalidDebit gives 1 | 32 = 33. None, and its alias NoError, both equal 0 and mean no bit is
    /// set. Since HasFlag(0) is true for any value, test for no error with equality instead.
    /// </summary>
    [Flags]
    public enum EJournalItemError
    {
        None                = 0b_00000000_00000000_00000000,
        InvalidAccount      = 0b_00000000_00000000_00000001,
        InvalidSubSb        = 0b_00000000_00000000_00000010,
        InvalidPlace        = 0b_00000000_00000000_00000100,
        InvalidCenter       = 0b_00000000_00000000_00001000,
        NoDebitOrCredit     = 0b_00000000_00000000_00010000,
        InvalidDebit        = 0b_00000000_00000000_00100000,
        InvalidCredit       = 0b_00000000_00000000_01000000,
        /// <summary>
        /// The literal is grouped differently from its neighbours, but the value is still bit 7
        /// (128), the next bit after InvalidCredit.
        /// </summary>
        InAcceptableSubSb               = 0b_0000_00000000_00000000_10000000,
        AccountNotLeaf      = 0b_00000000_00000000_00000001_00000000,
        SubSbNotLeaf        = 0b_00000000_00000000_00000010_00000000,
        PlaceNotLeaf        = 0b_00000000_00000000_00000100_00000000,
        CenterNotLeaf       = 0b_00000000_00000000_00001000_00000000,
        InvalidProject      = 0b_00000000_00000000_00010000_00000000,
        ProjectNotLeaf      = 0b_00000000_00000000_00100000_00000000,
        InvalidCurrency     = 0b_00000000_00000000_01000000_00000000,
        AccountNotCurrencyable = 0b_00000000_00000000_10000000_00000000,
        /// <summary>
        /// The two doc-kind codes take bits 16 and 17, above the sixteen bits used by the codes
        /// before them.
        /// </summary>
        InAcceptableDocKind = 0b_0000_00000000_00000000_00000001_00000000_00000000,
        InAcceptableDocKind2AndTTMS = 0b_0000_00000000_00000000_00000010_00000000_00000000,
        // The web part's name
        NoError = None,
    }
    /// <summary>
    /// Journal-level codes, each a single bit from 1 up to 16384. Several aliases below share
    /// values with these, so turning a value back into a name may give either of its names.
    /// </summary>
    public enum EJournalError
    {
        None                        = 0b_00000000_00000000_00000000,
        InvalidJournalNo            = 0b_00000000_00000000_00000001,
        RepetitiveJournalNo         = 0b_00000000_00000000_00000010,
        InvalidJournalType          = 0b_00000000_00000000_00000100,
        HolidayDate                 = 0b_00000000_00000000_00001000,
        DateNotInFYear              = 0b_00000000_00000000_00010000,
        ForwardHierarchialJournal   = 0b_00000000_00000000_00100000,
        BackwardHierarchialJournal  = 0b_00000000_00000000_01000000,
        InvalidDate                 = 0b_00000000_00000000_10000000,
        NotBalanced                 = 0b_00000000_00000001_00000000,
        NoItem                      = 0b_00000000_00000010_00000000,
        Othre                       = 0b_00000000_00000100_00000000,
        // The names the year-end steps use: an unbalanced journal and the account-balance warning are the two errors
        // a user may accept.
        No_Error = None, Warning_UnbalancedDebitCredit = NotBalanced, Warning_AccountBalance = Othre,
        // The web part's: no error, and the warnings a user may accept when saving (an account not a leaf, an inactive
        // account, a journal with no description)
        NoError = None,
        /// <summary>
        /// These three continue the bit sequence after Othre at 4096, 8192 and 16384, so they do
        /// not share a value with any alias above.
        /// </summary>
        AccountMustBeLeaf           = 0b_00000000_00001000_00000000,
        InactiveAccount             = 0b_00000000_00010000_00000000,
        GenLdDocDescRequired        = 0b_00000000_00100000_00000000,
    }

}
