/*
 * Holds two fixed arrays of doubles, 200 general values and 33 tax values, and exposes every slot
 * both through its array and through a numbered property. A value can be read as a count of
 * minutes and split into days, hours and minutes, with CHumanMgr.Instance().DailyWorkMinutes as
 * the length of one day. Each static Get/Set helper works on a single double, and its instance
 * twin takes a slot index and edits Values in place through a ref to that array element. Format
 * and Parse turn a slot into text and back according to the item's EItemType. The extension class
 * lets a caller write into any double array by item name and rejects row kinds other than plain
 * values.
 */
using System;
using System.Linq;
using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// Derives from CPersistable and adds no constructor, so both arrays start with every slot at
    /// 0.
    /// </summary>
    public class CEmployeeValues : CPersistable
    {
        /// <summary>
        /// Fixed at 200 slots and never replaced, so indexes 0 to 199 are the only valid ones; any
        /// other index throws IndexOutOfRangeException, whether it comes through Values, a
        /// SetD/SetH/SetM call or a CBaseItem.ValueIndex.
        /// </summary>
        private double[] values = new double[200];

        /// <summary>
        /// Returns the live array reference, not a copy, so a caller writing Values[i] changes this
        /// object, and the change shows through the matching ValueN property.
        /// </summary>
        public double[] Values
        {
            get { return values; }
        }

        #region

        /// <summary>
        /// Value0 to Value199 each read and write exactly one slot of the same array, with slot N
        /// behind ValueN, so a named property and an indexed Values access never disagree.
        /// </summary>
        public double Value0 { get { return values[0]; } set { values[0] = value; } }
        public double Value1 { get { return values[1]; } set { values[1] = value; } }
        public double Value2 { get { return values[2]; } set { values[2] = value; } }
        public double Value3 { get { return values[3]; } set { values[3] = value; } }
        public double Value4 { get { return values[4]; } set { values[4] = value; } }
        public double Value5 { get { return values[5]; } set { values[5] = value; } }
        public double Value6 { get { return values[6]; } set { values[6] = value; } }
        public double Value7 { get { return values[7]; } set { values[7] = value; } }
        public double Value8 { get { return values[8]; } set { values[8] = value; } }
        public double Value9 { get { return values[9]; } set { values[9] = value; } }
        public double Value10 { get { return values[10]; } set { values[10] = value; } }
        public double Value11 { get { return values[11]; } set { values[11] = value; } }
        public double Value12 { get { return values[12]; } set { values[12] = value; } }
        public double Value13 { get { return values[13]; } set { values[13] = value; } }
        public double Value14 { get { return values[14]; } set { values[14] = value; } }
        public double Value15 { get { return values[15]; } set { values[15] = value; } }
        public double Value16 { get { return values[16]; } set { values[16] = value; } }
        public double Value17 { get { return values[17]; } set { values[17] = value; } }
        public double Value18 { get { return values[18]; } set { values[18] = value; } }
        public double Value19 { get { return values[19]; } set { values[19] = value; } }
        public double Value20 { get { return values[20]; } set { values[20] = value; } }
        public double Value21 { get { return values[21]; } set { values[21] = value; } }
        public double Value22 { get { return values[22]; } set { values[22] = value; } }
        public double Value23 { get { return values[23]; } set { values[23] = value; } }
        public double Value24 { get { return values[24]; } set { values[24] = value; } }
        public double Value25 { get { return values[25]; } set { values[25] = value; } }
        public double Value26 { get { return values[26]; } set { values[26] = value; } }
        public double Value27 { get { return values[27]; } set { values[27] = value; } }
        public double Value28 { get { return values[28]; } set { values[28] = value; } }
        public double Value29 { get { return values[29]; } set { values[29] = value; } }
        public double Value30 { get { return values[30]; } set { values[30] = value; } }
        public double Value31 { get { return values[31]; } set { values[31] = value; } }
        public double Value32 { get { return values[32]; } set { values[32] = value; } }
        public double Value33 { get { return values[33]; } set { values[33] = value; } }
        public double Value34 { get { return values[34]; } set { values[34] = value; } }
        public double Value35 { get { return values[35]; } set { values[35] = value; } }
        public double Value36 { get { return values[36]; } set { values[36] = value; } }
        public double Value37 { get { return values[37]; } set { values[37] = value; } }
        public double Value38 { get { return values[38]; } set { values[38] = value; } }
        public double Value39 { get { return values[39]; } set { values[39] = value; } }
        public double Value40 { get { return values[40]; } set { values[40] = value; } }
        public double Value41 { get { return values[41]; } set { values[41] = value; } }
        public double Value42 { get { return values[42]; } set { values[42] = value; } }
        public double Value43 { get { return values[43]; } set { values[43] = value; } }
        public double Value44 { get { return values[44]; } set { values[44] = value; } }
        public double Value45 { get { return values[45]; } set { values[45] = value; } }
        public double Value46 { get { return values[46]; } set { values[46] = value; } }
        public double Value47 { get { return values[47]; } set { values[47] = value; } }
        public double Value48 { get { return values[48]; } set { values[48] = value; } }
        public double Value49 { get { return values[49]; } set { values[49] = value; } }
        public double Value50 { get { return values[50]; } set { values[50] = value; } }
        public double Value51 { get { return values[51]; } set { values[51] = value; } }
        public double Value52 { get { return values[52]; } set { values[52] = value; } }
        public double Value53 { get { return values[53]; } set { values[53] = value; } }
        public double Value54 { get { return values[54]; } set { values[54] = value; } }
        public double Value55 { get { return values[55]; } set { values[55] = value; } }
        public double Value56 { get { return values[56]; } set { values[56] = value; } }
        public double Value57 { get { return values[57]; } set { values[57] = value; } }
        public double Value58 { get { return values[58]; } set { values[58] = value; } }
        public double Value59 { get { return values[59]; } set { values[59] = value; } }
        public double Value60 { get { return values[60]; } set { values[60] = value; } }
        public double Value61 { get { return values[61]; } set { values[61] = value; } }
        public double Value62 { get { return values[62]; } set { values[62] = value; } }
        public double Value63 { get { return values[63]; } set { values[63] = value; } }
        public double Value64 { get { return values[64]; } set { values[64] = value; } }
        public double Value65 { get { return values[65]; } set { values[65] = value; } }
        public double Value66 { get { return values[66]; } set { values[66] = value; } }
        public double Value67 { get { return values[67]; } set { values[67] = value; } }
        public double Value68 { get { return values[68]; } set { values[68] = value; } }
        public double Value69 { get { return values[69]; } set { values[69] = value; } }
        public double Value70 { get { return values[70]; } set { values[70] = value; } }
        public double Value71 { get { return values[71]; } set { values[71] = value; } }
        public double Value72 { get { return values[72]; } set { values[72] = value; } }
        public double Value73 { get { return values[73]; } set { values[73] = value; } }
        public double Value74 { get { return values[74]; } set { values[74] = value; } }
        public double Value75 { get { return values[75]; } set { values[75] = value; } }
        public double Value76 { get { return values[76]; } set { values[76] = value; } }
        public double Value77 { get { return values[77]; } set { values[77] = value; } }
        public double Value78 { get { return values[78]; } set { values[78] = value; } }
        public double Value79 { get { return values[79]; } set { values[79] = value; } }
        public double Value80 { get { return values[80]; } set { values[80] = value; } }
        public double Value81 { get { return values[81]; } set { values[81] = value; } }
        public double Value82 { get { return values[82]; } set { values[82] = value; } }
        public double Value83 { get { return values[83]; } set { values[83] = value; } }
        public double Value84 { get { return values[84]; } set { values[84] = value; } }
        public double Value85 { get { return values[85]; } set { values[85] = value; } }
        public double Value86 { get { return values[86]; } set { values[86] = value; } }
        public double Value87 { get { return values[87]; } set { values[87] = value; } }
        public double Value88 { get { return values[88]; } set { values[88] = value; } }
        public double Value89 { get { return values[89]; } set { values[89] = value; } }
        public double Value90 { get { return values[90]; } set { values[90] = value; } }
        public double Value91 { get { return values[91]; } set { values[91] = value; } }
        public double Value92 { get { return values[92]; } set { values[92] = value; } }
        public double Value93 { get { return values[93]; } set { values[93] = value; } }
        public double Value94 { get { return values[94]; } set { values[94] = value; } }
        public double Value95 { get { return values[95]; } set { values[95] = value; } }
        public double Value96 { get { return values[96]; } set { values[96] = value; } }
        public double Value97 { get { return values[97]; } set { values[97] = value; } }
        public double Value98 { get { return values[98]; } set { values[98] = value; } }
        public double Value99 { get { return values[99]; } set { values[99] = value; } }
        public double Value100 { get { return values[100]; } set { values[100] = value; } }
        public double Value101 { get { return values[101]; } set { values[101] = value; } }
        public double Value102 { get { return values[102]; } set { values[102] = value; } }
        public double Value103 { get { return values[103]; } set { values[103] = value; } }
        public double Value104 { get { return values[104]; } set { values[104] = value; } }
        public double Value105 { get { return values[105]; } set { values[105] = value; } }
        public double Value106 { get { return values[106]; } set { values[106] = value; } }
        public double Value107 { get { return values[107]; } set { values[107] = value; } }
        public double Value108 { get { return values[108]; } set { values[108] = value; } }
        public double Value109 { get { return values[109]; } set { values[109] = value; } }
        public double Value110 { get { return values[110]; } set { values[110] = value; } }
        public double Value111 { get { return values[111]; } set { values[111] = value; } }
        public double Value112 { get { return values[112]; } set { values[112] = value; } }
        public double Value113 { get { return values[113]; } set { values[113] = value; } }
        public double Value114 { get { return values[114]; } set { values[114] = value; } }
        public double Value115 { get { return values[115]; } set { values[115] = value; } }
        public double Value116 { get { return values[116]; } set { values[116] = value; } }
        public double Value117 { get { return values[117]; } set { values[117] = value; } }
        public double Value118 { get { return values[118]; } set { values[118] = value; } }
        public double Value119 { get { return values[119]; } set { values[119] = value; } }
        public double Value120 { get { return values[120]; } set { values[120] = value; } }
        public double Value121 { get { return values[121]; } set { values[121] = value; } }
        public double Value122 { get { return values[122]; } set { values[122] = value; } }
        public double Value123 { get { return values[123]; } set { values[123] = value; } }
        public double Value124 { get { return values[124]; } set { values[124] = value; } }
        public double Value125 { get { return values[125]; } set { values[125] = value; } }
        public double Value126 { get { return values[126]; } set { values[126] = value; } }
        public double Value127 { get { return values[127]; } set { values[127] = value; } }
        public double Value128 { get { return values[128]; } set { values[128] = value; } }
        public double Value129 { get { return values[129]; } set { values[129] = value; } }
        public double Value130 { get { return values[130]; } set { values[130] = value; } }
        public double Value131 { get { return values[131]; } set { values[131] = value; } }
        public double Value132 { get { return values[132]; } set { values[132] = value; } }
        public double Value133 { get { return values[133]; } set { values[133] = value; } }
        public double Value134 { get { return values[134]; } set { values[134] = value; } }
        public double Value135 { get { return values[135]; } set { values[135] = value; } }
        public double Value136 { get { return values[136]; } set { values[136] = value; } }
        public double Value137 { get { return values[137]; } set { values[137] = value; } }
        public double Value138 { get { return values[138]; } set { values[138] = value; } }
        public double Value139 { get { return values[139]; } set { values[139] = value; } }
        public double Value140 { get { return values[140]; } set { values[140] = value; } }
        public double Value141 { get { return values[141]; } set { values[141] = value; } }
        public double Value142 { get { return values[142]; } set { values[142] = value; } }
        public double Value143 { get { return values[143]; } set { values[143] = value; } }
        public double Value144 { get { return values[144]; } set { values[144] = value; } }
        public double Value145 { get { return values[145]; } set { values[145] = value; } }
        public double Value146 { get { return values[146]; } set { values[146] = value; } }
        public double Value147 { get { return values[147]; } set { values[147] = value; } }
        public double Value148 { get { return values[148]; } set { values[148] = value; } }
        public double Value149 { get { return values[149]; } set { values[149] = value; } }
        public double Value150 { get { return values[150]; } set { values[150] = value; } }
        public double Value151 { get { return values[151]; } set { values[151] = value; } }
        public double Value152 { get { return values[152]; } set { values[152] = value; } }
        public double Value153 { get { return values[153]; } set { values[153] = value; } }
        public double Value154 { get { return values[154]; } set { values[154] = value; } }
        public double Value155 { get { return values[155]; } set { values[155] = value; } }
        public double Value156 { get { return values[156]; } set { values[156] = value; } }
        public double Value157 { get { return values[157]; } set { values[157] = value; } }
        public double Value158 { get { return values[158]; } set { values[158] = value; } }
        public double Value159 { get { return values[159]; } set { values[159] = value; } }
        public double Value160 { get { return values[160]; } set { values[160] = value; } }
        public double Value161 { get { return values[161]; } set { values[161] = value; } }
        public double Value162 { get { return values[162]; } set { values[162] = value; } }
        public double Value163 { get { return values[163]; } set { values[163] = value; } }
        public double Value164 { get { return values[164]; } set { values[164] = value; } }
        public double Value165 { get { return values[165]; } set { values[165] = value; } }
        public double Value166 { get { return values[166]; } set { values[166] = value; } }
        public double Value167 { get { return values[167]; } set { values[167] = value; } }
        public double Value168 { get { return values[168]; } set { values[168] = value; } }
        public double Value169 { get { return values[169]; } set { values[169] = value; } }
        public double Value170 { get { return values[170]; } set { values[170] = value; } }
        public double Value171 { get { return values[171]; } set { values[171] = value; } }
        public double Value172 { get { return values[172]; } set { values[172] = value; } }
        public double Value173 { get { return values[173]; } set { values[173] = value; } }
        public double Value174 { get { return values[174]; } set { values[174] = value; } }
        public double Value175 { get { return values[175]; } set { values[175] = value; } }
        public double Value176 { get { return values[176]; } set { values[176] = value; } }
        public double Value177 { get { return values[177]; } set { values[177] = value; } }
        public double Value178 { get { return values[178]; } set { values[178] = value; } }
        public double Value179 { get { return values[179]; } set { values[179] = value; } }
        public double Value180 { get { return values[180]; } set { values[180] = value; } }
        public double Value181 { get { return values[181]; } set { values[181] = value; } }
        public double Value182 { get { return values[182]; } set { values[182] = value; } }
        public double Value183 { get { return values[183]; } set { values[183] = value; } }
        public double Value184 { get { return values[184]; } set { values[184] = value; } }
        public double Value185 { get { return values[185]; } set { values[185] = value; } }
        public double Value186 { get { return values[186]; } set { values[186] = value; } }
        public double Value187 { get { return values[187]; } set { values[187] = value; } }
        public double Value188 { get { return values[188]; } set { values[188] = value; } }
        public double Value189 { get { return values[189]; } set { values[189] = value; } }
        public double Value190 { get { return values[190]; } set { values[190] = value; } }
        public double Value191 { get { return values[191]; } set { values[191] = value; } }
        public double Value192 { get { return values[192]; } set { values[192] = value; } }
        public double Value193 { get { return values[193]; } set { values[193] = value; } }
        public double Value194 { get { return values[194]; } set { values[194] = value; } }
        public double Value195 { get { return values[195]; } set { values[195] = value; } }
        public double Value196 { get { return values[196]; } set { values[196] = value; } }
        public double Value197 { get { return values[197]; } set { values[197] = value; } }
        public double Value198 { get { return values[198]; } set { values[198] = value; } }
        public double Value199 { get { return values[199]; } set { values[199] = value; } }
        #endregion

        /// <summary>
        /// Like Values, this returns the live 33-slot array, so writes through it reach the
        /// TaxValueN properties.
        /// </summary>
        public double[] TaxValues
        {
            get { return taxValues; }
        }
        /// <summary>
        /// Indexes 0 to 32 are valid; it is separate from values, so the minute helpers below never
        /// touch it.
        /// </summary>
        private double[] taxValues = new double[33];

        /// <summary>
        /// TaxValue0 to TaxValue32 map one to one onto taxValues slots 0 to 32.
        /// </summary>
        public double TaxValue0 { get { return taxValues[0]; } set { taxValues[0] = value; } }
        public double TaxValue1 { get { return taxValues[1]; } set { taxValues[1] = value; } }
        public double TaxValue2 { get { return taxValues[2]; } set { taxValues[2] = value; } }
        public double TaxValue3 { get { return taxValues[3]; } set { taxValues[3] = value; } }
        public double TaxValue4 { get { return taxValues[4]; } set { taxValues[4] = value; } }
        public double TaxValue5 { get { return taxValues[5]; } set { taxValues[5] = value; } }
        public double TaxValue6 { get { return taxValues[6]; } set { taxValues[6] = value; } }
        public double TaxValue7 { get { return taxValues[7]; } set { taxValues[7] = value; } }
        public double TaxValue8 { get { return taxValues[8]; } set { taxValues[8] = value; } }
        public double TaxValue9 { get { return taxValues[9]; } set { taxValues[9] = value; } }
        public double TaxValue10 { get { return taxValues[10]; } set { taxValues[10] = value; } }
        public double TaxValue11 { get { return taxValues[11]; } set { taxValues[11] = value; } }
        public double TaxValue12 { get { return taxValues[12]; } set { taxValues[12] = value; } }
        public double TaxValue13 { get { return taxValues[13]; } set { taxValues[13] = value; } }
        public double TaxValue14 { get { return taxValues[14]; } set { taxValues[14] = value; } }
        public double TaxValue15 { get { return taxValues[15]; } set { taxValues[15] = value; } }
        public double TaxValue16 { get { return taxValues[16]; } set { taxValues[16] = value; } }
        public double TaxValue17 { get { return taxValues[17]; } set { taxValues[17] = value; } }
        public double TaxValue18 { get { return taxValues[18]; } set { taxValues[18] = value; } }
        public double TaxValue19 { get { return taxValues[19]; } set { taxValues[19] = value; } }
        public double TaxValue20 { get { return taxValues[20]; } set { taxValues[20] = value; } }
        public double TaxValue21 { get { return taxValues[21]; } set { taxValues[21] = value; } }
        public double TaxValue22 { get { return taxValues[22]; } set { taxValues[22] = value; } }
        public double TaxValue23 { get { return taxValues[23]; } set { taxValues[23] = value; } }
        public double TaxValue24 { get { return taxValues[24]; } set { taxValues[24] = value; } }
        public double TaxValue25 { get { return taxValues[25]; } set { taxValues[25] = value; } }
        public double TaxValue26 { get { return taxValues[26]; } set { taxValues[26] = value; } }
        public double TaxValue27 { get { return taxValues[27]; } set { taxValues[27] = value; } }
        public double TaxValue28 { get { return taxValues[28]; } set { taxValues[28] = value; } }
        public double TaxValue29 { get { return taxValues[29]; } set { taxValues[29] = value; } }
        public double TaxValue30 { get { return taxValues[30]; } set { taxValues[30] = value; } }
        public double TaxValue31 { get { return taxValues[31]; } set { taxValues[31] = value; } }
        public double TaxValue32 { get { return taxValues[32]; } set { taxValues[32] = value; } }

        /// <summary>
        /// Treats the value as total minutes and returns how many whole working days it holds,
        /// dropping the remainder.
        /// </summary>
        public static int GetD(double xValue)
        {
            // The (int) cast truncates toward zero. With a DailyWorkMinutes of 480, a value of
            // 1150 gives 1150 / 480 = 2.39, so the result is 2. The day length is read on every
            // call, so a stored total is split by whatever the day length is at read time.
            return (int)(xValue / CHumanMgr.Instance().DailyWorkMinutes);
        }
        /// <summary>
        /// Reads the slot and defers to the static overload, so a missing index throws before any
        /// division.
        /// </summary>
        public int GetD(int xValueIndex)
        {
            return GetD(this.Values[xValueIndex]);
        }
        /// <summary>
        /// Replaces only the day part of a minute total and keeps the within-day remainder,
        /// fractions included.
        /// </summary>
        public static void SetD(ref double xValue, int xDay)
        {
            var tOld = GetD(xValue);
            var tMax = CHumanMgr.Instance().DailyWorkMinutes;
            // The old days are removed and the new ones added. With 480 and a value of 1150, the
            // old day count is 2, so 1150 - 960 = 190; with xDay 3 the result is 190 + 1440 =
            // 1630, which GetD reads back as 3.
            xValue = xValue - tOld * tMax + xDay * tMax;
        }
        /// <summary>
        /// Passes the array element by ref, so the slot in Values is changed in place.
        /// </summary>
        public void SetD(int xValueIndex, int xDay)
        {
            SetD(ref this.Values[xValueIndex], xDay);
        }

        /// <summary>
        /// Returns the hour within the day by taking the remainder after whole days and handing it
        /// to GetHour.
        /// </summary>
        public static int GetH(double xValue)
        {
            var tD = GetD(xValue);
            // With 480 and a value of 1150 the remainder is 190, so the hour is 190 / 60 = 3.
            return GetHour(xValue - tD * CHumanMgr.Instance().DailyWorkMinutes);
        }
        public int GetH(int xValueIndex)
        {
            return GetH(this.Values[xValueIndex]);
        }
        /// <summary>
        /// Rewrites the hour inside the current day and leaves the day count and the minute alone,
        /// although any fractional minutes are lost.
        /// </summary>
        public static void SetH(ref double xValue, int xHour)
        {
            var tD = GetD(xValue);
            var tMax = CHumanMgr.Instance().DailyWorkMinutes;
            // tV is the within-day remainder. For 1150 with 480 it is 190, made of 3 hours and 10
            // minutes.
            var tV = xValue - tD * tMax;
            // The hour is not checked against the day length. With 480, setting hour 9 makes tV
            // 550, which is more than a day, so the next GetD on the result counts one more day.
            SetHour(ref tV, xHour);
            // Adds the unchanged whole days back. For 1150 with xHour 5 this gives 960 + 310 =
            // 1270.
            xValue = tD * tMax + tV;
        }
        public void SetH(int xValueIndex, int xHour)
        {
            SetH(ref this.Values[xValueIndex], xHour);
        }

        /// <summary>
        /// Returns the minute within the hour of the remainder after whole days. For 1150 with 480
        /// the remainder is 190, so the result is 10.
        /// </summary>
        public static int GetM(double xValue)
        {
            var tD = GetD(xValue);
            return GetMinute(xValue - tD * CHumanMgr.Instance().DailyWorkMinutes);
        }
        public int GetM(int xValueIndex)
        {
            return GetM(this.Values[xValueIndex]);
        }
        /// <summary>
        /// Changes only the minute inside the current day and keeps the day count and the hour.
        /// </summary>
        public static void SetM(ref double xValue, int xMinute)
        {
            var tD = GetD(xValue);
            var tMax = CHumanMgr.Instance().DailyWorkMinutes;
            var tV = xValue - tD * tMax;
            // SetMinute does not limit xMinute to 0 to 59, so 75 adds a further hour. For 1150
            // with 480, tV becomes 180 + 75 = 255, which GetH then reads as hour 4.
            SetMinute(ref tV, xMinute);
            xValue = tD * tMax + tV;
        }
        public void SetM(int xValueIndex, int xMinute)
        {
            SetM(ref this.Values[xValueIndex], xMinute);
        }

        /// <summary>
        /// Takes the minute as the remainder modulo 60 and truncates it, so 130.7 gives 10; a
        /// negative total gives a negative minute.
        /// </summary>
        public static int GetMinute(double xValue)
        {
            return (int)(xValue % 60);
        }
        public int GetMinute(int xValueIndex)
        {
            return GetMinute(this.Values[xValueIndex]);
        }
        /// <summary>
        /// Keeps the whole hours and puts xMinute in place of the minute part, dropping any
        /// fraction of a minute.
        /// </summary>
        public static void SetMinute(ref double xValue, int xMinute)
        {
            // For 130.7 with xMinute 5: (int)(130.7 / 60) is 2, so the result is 120 + 5 = 125.
            xValue = (int)(xValue / 60) * 60 + xMinute;
        }
        public void SetMinute(int xValueIndex, int xMinute)
        {
            SetMinute(ref this.Values[xValueIndex], xMinute);
        }

        /// <summary>
        /// Returns whole hours of a minute count with no wrap at 24 or at the day length, so 1500
        /// gives 25.
        /// </summary>
        public static int GetHour(double xValue)
        {
            return (int)(xValue / 60);
        }
        public int GetHour(int xValueIndex)
        {
            return GetHour(this.Values[xValueIndex]);
        }
        /// <summary>
        /// Puts xHour in place of the hour part and keeps the whole minute. For 130 with xHour 4
        /// the result is 240 + 10 = 250.
        /// </summary>
        public static void SetHour(ref double xValue, int xHour)
        {
            // Only the integer minute survives, so 130.7 with xHour 4 gives 250, not 250.7.
            xValue = xHour * 60 + (int)(xValue % 60);
        }
        public void SetHour(int xValueIndex, int xHour)
        {
            SetHour(ref this.Values[xValueIndex], xHour);
        }

        /// <summary>
        /// Plain conversion with no truncation: 90 minutes gives 1.5 hours.
        /// </summary>
        public static double MinuteToHour(double xMinute)
        {
            return xMinute / 60.0;
        }

        /// <summary>
        /// Uses both the item's slot index and its type. It throws if the index lies outside 0 to
        /// 199.
        /// </summary>
        public string Format(CBaseItem bi)
        {
            return Format(bi.ValueIndex, bi.ItemType);
        }
        /// <summary>
        /// Only the item's type is used here; the parsed number is returned and not written to any
        /// slot, so the caller must store it.
        /// </summary>
        public double Parse(string val, CBaseItem bi)
        {
            return Parse(val, bi.ItemType);
        }

        /// <summary>
        /// HM and DHM values come out as colon-separated text; every other type falls through to
        /// the number's own ToString.
        /// </summary>
        public string Format(int xValueIndex, EItemType xItemType)
        {
            var tV = this.Values[xValueIndex];
            if (xItemType == EItemType.HM)
            {
                // The parts are not zero-padded, so 125 becomes "2:5"; Parse with HM reads that
                // back as 2 * 60 + 5 = 125.
                return string.Format("{0}:{1}", GetHour(tV), GetMinute(tV));
            }
            else if (xItemType == EItemType.DHM)
            {
                // With 480, 1150 becomes "2:3:10", and Parse with DHM rebuilds 2 * 480 + 3 * 60 +
                // 10 = 1150. A fractional part is not shown in either format.
                return string.Format("{0}:{1}:{2}", GetD(tV), GetH(tV), GetM(tV));
            }
            // Uses the current culture's number format, which the CalrenorOther.ValDouble path in
            // Parse is expected to read.
            return tV.ToString();
        }
        /// <summary>
        /// Splits the text into up to three integers and rebuilds a minute total according to the
        /// item type; for other types it converts the whole text instead.
        /// </summary>
        public double Parse(string val, EItemType xItemType)
        {
            // Whatever CalrenorOther.Empty accepts as empty is stored as 0 before any splitting.
            if (CalrenorOther.Empty(val))
                return 0;
            // Colons and spaces both separate parts, and consecutive separators leave empty
            // entries, so "2 : 5" splits into "2", "", "", "5" and only the 2 lands in d1.
            var aArr = val.Split(new char[] { ':', ' ' });
            int d1;
            // ElementAtOrDefault yields null for a missing part, and int.TryParse then fails and
            // leaves 0, so "2" read as HM gives 120. Parts that are non-numeric or fractional also
            // become 0.
            int.TryParse(aArr.ElementAtOrDefault(0), out d1);
            int d2;
            int.TryParse(aArr.ElementAtOrDefault(1), out d2);
            int d3;
            int.TryParse(aArr.ElementAtOrDefault(2), out d3);

            // For HM only d1 and d2 count as hours and minutes, and any third part is ignored.
            if (xItemType == EItemType.HM)
            {
                // "1:90" gives 60 + 90 = 150; the minutes are not limited to 0 to 59.
                return d1 * 60 + d2;
            }
            else if (xItemType == EItemType.DHM)
            {
                // The day count uses DailyWorkMinutes at parse time. With 480, "1:2:3" gives 480 +
                // 120 + 3 = 603.
                return d1 * CHumanMgr.Instance().DailyWorkMinutes + d2 * 60 + d3;
            }
            // Types other than HM and DHM ignore the split parts and pass the whole original text
            // to CalrenorOther.ValDouble.
            return CalrenorOther.ValDouble(val, false);
        }
    }

    /// <summary>
    /// The web's batch sheet writes a row's values by item name and kind.
    /// </summary>
    public static class EmployeeValuesExtensions
    {
        /// <summary>
        /// The slot index comes from CBaseItemHelper.GetIndex for the name; the write goes straight
        /// into the given array, and an index outside its bounds throws IndexOutOfRangeException.
        /// </summary>
        public static void CSetItemValue(this double[] xValues, string xVarName, double xValue) =>
            xValues[CBaseItemHelper.GetIndex(xVarName, true)] = xValue;

        /// <summary>A row holds plain values only (CBaseItem.BiVALUE); another kind is refused.</summary>
        public static void CSetType(this double[] xValues, int xType)
        {
            // Nothing is stored: an accepted type leaves the array untouched, and any other type
            // stops the row with a CException whose message includes the type number.
            if (xType != CBaseItem.BiVALUE)
                throw new CException("نوع رديف " + xType + " پشتيباني نمي شود");
        }
    }
}
