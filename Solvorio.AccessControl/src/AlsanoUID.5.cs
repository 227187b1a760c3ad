/*
 * Exposes a batch of localized strings as static read-only properties, each of which looks up one
 * entry by a fixed key through the class's shared ResourceManager and resourceCulture members.
 * Every getter follows the same path: its literal key goes to GetString together with
 * resourceCulture, and whatever that call returns is handed straight back to the caller with no
 * checks or changes. Nothing else is stored here, so the properties need no order of calls and can
 * be read in any sequence. The only state they share is those two members, which means a change to
 * resourceCulture affects the result of every property read after that change.
 */
namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        /// <summary>
        /// Each property name is its key with a leading underscore added and every hyphen turned
        /// into an underscore, because a C# identifier may not begin with a digit or contain a
        /// hyphen. Here the key 524a604a-d683-4909-a1b7-be6fddd1cd47 becomes the name
        /// _524a604a_d683_4909_a1b7_be6fddd1cd47. Only the string literal inside the getter takes
        /// part in the lookup. The property name is never read at run time, so the name and the
        /// literal stay matched only by convention, and a maintainer who edits one must edit the
        /// other by hand.
        /// </summary>
        internal static string _524a604a_d683_4909_a1b7_be6fddd1cd47 {
            get {
                // resourceCulture picks which culture's entry is returned. When it is null,
                // ResourceManager uses the current thread's UI culture instead. The lookup then
                // walks that culture's parents in turn. With a culture of fr-CA, for example, it
                // tries fr-CA, then fr, then the neutral resources, and it returns the first entry
                // it finds under this key.
                return ResourceManager.GetString("524a604a-d683-4909-a1b7-be6fddd1cd47", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing is cached in the property itself, so every read calls GetString again.
        /// ResourceManager keeps the resource sets it has already loaded, so repeated reads do not
        /// load them again. However, if resourceCulture changes between two reads, the same
        /// property can return different text on each read.
        /// </summary>
        internal static string _52517a9b_f004_4c9c_b6a0_5509a339e6bd {
            get {
                // If no culture in the fallback chain holds this key, GetString returns null
                // rather than throwing. Callers that format, measure or concatenate the result
                // must therefore be ready for a null string.
                return ResourceManager.GetString("52517a9b-f004-4c9c-b6a0-5509a339e6bd", resourceCulture);
            }
        }
        
        /// <summary>
        /// An entry that is present but holds an empty value comes back as an empty string, not as
        /// null. Only a plain null check tells the two outcomes apart, because string.IsNullOrEmpty
        /// treats an absent key and an empty value the same way.
        /// </summary>
        internal static string _52527da9_3885_4556_8df9_df6a8aa78662 {
            get {
                // GetString expects the entry to hold a string. If the resource stored under this
                // key is some other type, such as an image or a byte array, the call throws
                // InvalidOperationException instead of returning a value.
                return ResourceManager.GetString("52527da9-3885-4556-8df9-df6a8aa78662", resourceCulture);
            }
        }
        
        /// <summary>
        /// When no usable resources can be found at all, for either the requested culture or the
        /// neutral one, GetString throws MissingManifestResourceException. That points to a problem
        /// with how the resources are set up, which is different from a single absent key, since an
        /// absent key only yields null.
        /// </summary>
        internal static string _525538b8_c21b_4451_b0bc_1640c8d6f131 {
            get {
                // Key matching is exact and case-sensitive unless IgnoreCase has been set to true
                // on the manager. The lowercase hex letters in this literal must therefore match
                // the stored name character for character. Writing 525538B8 in place of 525538b8
                // would miss the entry and return null.
                return ResourceManager.GetString("525538b8-c21b-4451-b0bc-1640c8d6f131", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every property here is static and has only a getter, so no caller can assign a value
        /// through this class. To change the text, a maintainer edits the resource entry stored
        /// under the key; editing code here does not change it.
        /// </summary>
        internal static string _525d1db2_1468_45f5_8589_cc691fc5a8f1 {
            get {
                return ResourceManager.GetString("525d1db2-1468-45f5-8589-cc691fc5a8f1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the class is partial, all of its parts form a single type. A second property
        /// with this same name in any part would be a compile-time error, so each key can appear
        /// only once across the whole class.
        /// </summary>
        internal static string _525e6dfd_e798_4b03_8c00_2aaaa81f25da {
            get {
                return ResourceManager.GetString("525e6dfd-e798-4b03-8c00-2aaaa81f25da", resourceCulture);
            }
        }
        
        /// <summary>
        /// These properties are internal. Only code in the same assembly, or in an assembly given
        /// access through InternalsVisibleTo, can read them.
        /// </summary>
        internal static string _526238d4_7edb_475b_a8ed_5a3c58712a05 {
            get {
                return ResourceManager.GetString("526238d4-7edb-475b-a8ed-5a3c58712a05", resourceCulture);
            }
        }
        
        /// <summary>
        /// Entries are listed in ascending order of their key text. The order has no effect on
        /// lookup, but it makes a given key easy to find and a duplicate easy to spot. A new key
        /// beginning 5269a would go between 526238d4-… and this one, because 5262 &lt; 5269a &lt;
        /// 5269c.
        /// </summary>
        internal static string _5269caed_7e21_4070_b260_0e81193c0515 {
            get {
                return ResourceManager.GetString("5269caed-7e21-4070-b260-0e81193c0515", resourceCulture);
            }
        }
        
        internal static string _52707837_e597_472a_95db_dd78d241e0bb {
            get {
                return ResourceManager.GetString("52707837-e597-472a-95db-dd78d241e0bb", resourceCulture);
            }
        }
        
        internal static string _5272a6bb_ffe0_474b_b419_711307b3f6a9 {
            get {
                return ResourceManager.GetString("5272a6bb-ffe0-474b-b419-711307b3f6a9", resourceCulture);
            }
        }
        
        internal static string _52770578_51aa_45e9_b4b6_6cdbdd427d64 {
            get {
                return ResourceManager.GetString("52770578-51aa-45e9-b4b6-6cdbdd427d64", resourceCulture);
            }
        }
        
        internal static string _5286c999_848f_477b_98e3_4e3d27a314a3 {
            get {
                return ResourceManager.GetString("5286c999-848f-477b-98e3-4e3d27a314a3", resourceCulture);
            }
        }
        
        internal static string _5287f641_1a3f_46ed_8338_40fbd41c9e15 {
            get {
                return ResourceManager.GetString("5287f641-1a3f-46ed-8338-40fbd41c9e15", resourceCulture);
            }
        }
        
        internal static string _5289fe06_37c3_46b2_a890_41c051e9729c {
            get {
                return ResourceManager.GetString("5289fe06-37c3-46b2-a890-41c051e9729c", resourceCulture);
            }
        }
        
        internal static string _52926429_25a4_44c4_b7fb_38c69a697c61 {
            get {
                return ResourceManager.GetString("52926429-25a4-44c4-b7fb-38c69a697c61", resourceCulture);
            }
        }
        
        internal static string _5297b981_e675_412b_948f_23cf564d8012 {
            get {
                return ResourceManager.GetString("5297b981-e675-412b-948f-23cf564d8012", resourceCulture);
            }
        }
        
        internal static string _5298831c_18ed_4fa6_abe6_17904efbe879 {
            get {
                return ResourceManager.GetString("5298831c-18ed-4fa6-abe6-17904efbe879", resourceCulture);
            }
        }
        
        internal static string _529afca7_8328_4a2f_82ef_82b826565d47 {
            get {
                return ResourceManager.GetString("529afca7-8328-4a2f-82ef-82b826565d47", resourceCulture);
            }
        }
        
        internal static string _529dd15c_48b2_4a82_930d_3229ad89bfcc {
            get {
                return ResourceManager.GetString("529dd15c-48b2-4a82-930d-3229ad89bfcc", resourceCulture);
            }
        }
        
        internal static string _52a565e0_8df0_45af_98df_6977de32709d {
            get {
                return ResourceManager.GetString("52a565e0-8df0-45af-98df-6977de32709d", resourceCulture);
            }
        }
        
        internal static string _52c79d10_cc0e_46b8_8d15_16fc99276893 {
            get {
                return ResourceManager.GetString("52c79d10-cc0e-46b8-8d15-16fc99276893", resourceCulture);
            }
        }
        
        internal static string _52d9cfd4_8eec_4345_a80f_d6744f55ddeb {
            get {
                return ResourceManager.GetString("52d9cfd4-8eec-4345-a80f-d6744f55ddeb", resourceCulture);
            }
        }
        
        internal static string _52e8e468_9a4e_46bc_bcab_69c02fcfe92b {
            get {
                return ResourceManager.GetString("52e8e468-9a4e-46bc-bcab-69c02fcfe92b", resourceCulture);
            }
        }
        
        internal static string _52e92e4f_7574_4dfa_b9fc_cf9d5662306a {
            get {
                return ResourceManager.GetString("52e92e4f-7574-4dfa-b9fc-cf9d5662306a", resourceCulture);
            }
        }
        
        internal static string _52f8c03d_e59b_493a_9191_e777b39306d6 {
            get {
                return ResourceManager.GetString("52f8c03d-e59b-493a-9191-e777b39306d6", resourceCulture);
            }
        }
        
        internal static string _52fd507d_113f_4ce1_b0d6_4d04eba609b1 {
            get {
                return ResourceManager.GetString("52fd507d-113f-4ce1-b0d6-4d04eba609b1", resourceCulture);
            }
        }
        
        /// <summary>
        /// If the literal here is changed without renaming the matching resource entry, or the
        /// other way round, the code still compiles but the lookup finds nothing, and the property
        /// returns null from then on.
        /// </summary>
        internal static string _530aec3f_a02f_4afc_bc46_f46ee6cdc70e {
            get {
                return ResourceManager.GetString("530aec3f-a02f-4afc-bc46-f46ee6cdc70e", resourceCulture);
            }
        }
        
        internal static string _5310fbc4_3cb0_4566_8efb_e984ae00670a {
            get {
                return ResourceManager.GetString("5310fbc4-3cb0-4566-8efb-e984ae00670a", resourceCulture);
            }
        }
        
        internal static string _5316e58f_e709_44a1_9433_d4986a53c83a {
            get {
                return ResourceManager.GetString("5316e58f-e709-44a1-9433-d4986a53c83a", resourceCulture);
            }
        }
        
        internal static string _531938a8_88c5_40c5_8338_d80f005703f3 {
            get {
                return ResourceManager.GetString("531938a8-88c5-40c5-8338-d80f005703f3", resourceCulture);
            }
        }
        
        internal static string _53214690_1776_4633_a7f9_a3ac63941a22 {
            get {
                return ResourceManager.GetString("53214690-1776-4633-a7f9-a3ac63941a22", resourceCulture);
            }
        }
        
        internal static string _5329797d_49bc_4ae7_86d8_8f64d92e8380 {
            get {
                return ResourceManager.GetString("5329797d-49bc-4ae7-86d8-8f64d92e8380", resourceCulture);
            }
        }
        
        internal static string _532c01cd_65bf_4566_9df5_6f5ada165686 {
            get {
                return ResourceManager.GetString("532c01cd-65bf-4566-9df5-6f5ada165686", resourceCulture);
            }
        }
        
        internal static string _532d96f9_c3e8_4c8f_aa3d_848e1449fe3d {
            get {
                return ResourceManager.GetString("532d96f9-c3e8-4c8f-aa3d-848e1449fe3d", resourceCulture);
            }
        }
        
        internal static string _53317a2a_7890_41b0_aab3_cd37348a711d {
            get {
                return ResourceManager.GetString("53317a2a-7890-41b0-aab3-cd37348a711d", resourceCulture);
            }
        }
        
        internal static string _5346164c_4ca1_4844_9af4_7b2c1bac2e9b {
            get {
                return ResourceManager.GetString("5346164c-4ca1-4844-9af4-7b2c1bac2e9b", resourceCulture);
            }
        }
        
        /// <summary>
        /// Deleting this key's entry from the resource data leaves the property compiling and
        /// callable. It then returns null for every culture, so callers find out only through a
        /// null result or a failure further on, never at build time.
        /// </summary>
        internal static string _5348b02c_b789_4b45_9320_ac1480a65785 {
            get {
                return ResourceManager.GetString("5348b02c-b789-4b45-9320-ac1480a65785", resourceCulture);
            }
        }
        
        internal static string _534b3f80_dfd2_4c5f_b156_acf08a8eccf4 {
            get {
                return ResourceManager.GetString("534b3f80-dfd2-4c5f-b156-acf08a8eccf4", resourceCulture);
            }
        }
        
        internal static string _5350d2ee_09df_4570_b487_278a608e0bff {
            get {
                return ResourceManager.GetString("5350d2ee-09df-4570-b487-278a608e0bff", resourceCulture);
            }
        }
        
        internal static string _53550d83_b7d0_49fd_989d_cea5d83217aa {
            get {
                return ResourceManager.GetString("53550d83-b7d0-49fd-989d-cea5d83217aa", resourceCulture);
            }
        }
        
        internal static string _5358f599_59a2_4b30_b224_5e2854a2552c {
            get {
                return ResourceManager.GetString("5358f599-59a2-4b30-b224-5e2854a2552c", resourceCulture);
            }
        }
        
        internal static string _535a9e1a_a834_4f0a_a728_830aad857fcd {
            get {
                return ResourceManager.GetString("535a9e1a-a834-4f0a-a728-830aad857fcd", resourceCulture);
            }
        }
        
        internal static string _535ef44c_bd2f_49fc_886e_b93018f0a547 {
            get {
                return ResourceManager.GetString("535ef44c-bd2f-49fc-886e-b93018f0a547", resourceCulture);
            }
        }
        
        internal static string _5365c5b0_4087_4f2e_b863_0dd7e9d42329 {
            get {
                return ResourceManager.GetString("5365c5b0-4087-4f2e-b863-0dd7e9d42329", resourceCulture);
            }
        }
        
        internal static string _53722a91_9f54_439e_b807_5c4d30895049 {
            get {
                return ResourceManager.GetString("53722a91-9f54-439e-b807-5c4d30895049", resourceCulture);
            }
        }
        
        internal static string _5381093c_2100_4bf7_a64d_d51741f4693d {
            get {
                return ResourceManager.GetString("5381093c-2100-4bf7-a64d-d51741f4693d", resourceCulture);
            }
        }
        
        internal static string _538d6f94_9533_4f4f_a2e3_38d5d03e6c6c {
            get {
                return ResourceManager.GetString("538d6f94-9533-4f4f-a2e3-38d5d03e6c6c", resourceCulture);
            }
        }
        
        internal static string _53952a8e_cba5_4391_8b99_0664ccc7e9dc {
            get {
                return ResourceManager.GetString("53952a8e-cba5-4391-8b99-0664ccc7e9dc", resourceCulture);
            }
        }
        
        internal static string _53955604_76de_4945_a33c_b8486a90594c {
            get {
                return ResourceManager.GetString("53955604-76de-4945-a33c-b8486a90594c", resourceCulture);
            }
        }
        
        internal static string _5396fd1a_7f44_4311_bd55_d404e60d2a15 {
            get {
                // A translated resource set does not need to contain every key. If a
                // culture-specific set lacks this one, the fallback returns the neutral value, so
                // the caller gets text in the neutral language instead of null.
                return ResourceManager.GetString("5396fd1a-7f44-4311-bd55-d404e60d2a15", resourceCulture);
            }
        }
        
        internal static string _53977421_6096_4d6e_92ac_118702363a23 {
            get {
                return ResourceManager.GetString("53977421-6096-4d6e-92ac-118702363a23", resourceCulture);
            }
        }
        
        internal static string _53a26a30_eba1_41fb_b474_f25bcb78da06 {
            get {
                return ResourceManager.GetString("53a26a30-eba1-41fb-b474-f25bcb78da06", resourceCulture);
            }
        }
        
        internal static string _53abee47_74ff_4ff5_9e5e_27cdd772fdc1 {
            get {
                return ResourceManager.GetString("53abee47-74ff-4ff5-9e5e-27cdd772fdc1", resourceCulture);
            }
        }
        
        internal static string _53b3328d_4a1d_4b75_9905_9f40e915b2f6 {
            get {
                return ResourceManager.GetString("53b3328d-4a1d-4b75-9905-9f40e915b2f6", resourceCulture);
            }
        }
        
        internal static string _53b55634_8d39_42f8_9f37_d260ff7f5c57 {
            get {
                return ResourceManager.GetString("53b55634-8d39-42f8-9f37-d260ff7f5c57", resourceCulture);
            }
        }
        
        internal static string _53ba31de_4af9_4d8d_8a5b_d05aba823abb {
            get {
                return ResourceManager.GetString("53ba31de-4af9-4d8d-8a5b-d05aba823abb", resourceCulture);
            }
        }
        
        internal static string _53c75074_35f5_45c9_93c0_d5bcecbeb823 {
            get {
                return ResourceManager.GetString("53c75074-35f5-45c9-93c0-d5bcecbeb823", resourceCulture);
            }
        }
        
        internal static string _53ccdea4_4ad3_46c8_bed3_04e6d93024cf {
            get {
                return ResourceManager.GetString("53ccdea4-4ad3-46c8-bed3-04e6d93024cf", resourceCulture);
            }
        }
        
        internal static string _53cda39f_e11e_4ef3_9cee_69e0ac138fd3 {
            get {
                return ResourceManager.GetString("53cda39f-e11e-4ef3-9cee-69e0ac138fd3", resourceCulture);
            }
        }
        
        internal static string _53d958bb_9831_4351_b32f_441414ed532d {
            get {
                return ResourceManager.GetString("53d958bb-9831-4351-b32f-441414ed532d", resourceCulture);
            }
        }
        
        internal static string _53dcbd89_7494_4ef9_a5e8_e0940018480f {
            get {
                return ResourceManager.GetString("53dcbd89-7494-4ef9-a5e8-e0940018480f", resourceCulture);
            }
        }
        
        internal static string _53dfb92f_86d4_4ebc_abfb_9a5a7feb66ed {
            get {
                return ResourceManager.GetString("53dfb92f-86d4-4ebc-abfb-9a5a7feb66ed", resourceCulture);
            }
        }
        
        internal static string _53e207f2_1f88_496f_ac36_9dee138330dc {
            get {
                return ResourceManager.GetString("53e207f2-1f88-496f-ac36-9dee138330dc", resourceCulture);
            }
        }
        
        internal static string _53ee9614_a40b_4d75_a5dd_e8e52507618b {
            get {
                return ResourceManager.GetString("53ee9614-a40b-4d75-a5dd-e8e52507618b", resourceCulture);
            }
        }
        
        internal static string _53f16757_cc3a_440a_98dc_46fbe788af2b {
            get {
                return ResourceManager.GetString("53f16757-cc3a-440a-98dc-46fbe788af2b", resourceCulture);
            }
        }
        
        internal static string _53fb41a8_5dc4_4e98_8b0d_4189d991e8f6 {
            get {
                return ResourceManager.GetString("53fb41a8-5dc4-4e98-8b0d-4189d991e8f6", resourceCulture);
            }
        }
        
        /// <summary>
        /// No getter catches anything. The exceptions that GetString can raise, such as
        /// InvalidOperationException for a value that is not a string or
        /// MissingManifestResourceException for missing resources, reach the code that read the
        /// property unchanged.
        /// </summary>
        internal static string _5406a2ee_4dd4_47f5_9895_2ada474ef1e8 {
            get {
                return ResourceManager.GetString("5406a2ee-4dd4-47f5-9895-2ada474ef1e8", resourceCulture);
            }
        }
        
        internal static string _540b7b5d_e6a6_4ffe_b14e_11dac1141150 {
            get {
                return ResourceManager.GetString("540b7b5d-e6a6-4ffe-b14e-11dac1141150", resourceCulture);
            }
        }
        
        internal static string _54146e7e_3b46_4384_9e55_1fcdc312c458 {
            get {
                return ResourceManager.GetString("54146e7e-3b46-4384-9e55-1fcdc312c458", resourceCulture);
            }
        }
        
        internal static string _541e823c_c49f_4c16_a07a_e46cccaec107 {
            get {
                return ResourceManager.GetString("541e823c-c49f-4c16-a07a-e46cccaec107", resourceCulture);
            }
        }
        
        internal static string _542ee718_9147_438c_b479_b1f447d8a79a {
            get {
                return ResourceManager.GetString("542ee718-9147-438c-b479-b1f447d8a79a", resourceCulture);
            }
        }
        
        internal static string _542fff30_e740_470c_9549_5f2f4889a498 {
            get {
                return ResourceManager.GetString("542fff30-e740-470c-9549-5f2f4889a498", resourceCulture);
            }
        }
        
        internal static string _543101bd_c711_44cb_80d7_07f476162a7e {
            get {
                return ResourceManager.GetString("543101bd-c711-44cb-80d7-07f476162a7e", resourceCulture);
            }
        }
        
        internal static string _543798b5_1b04_4aa6_a32b_48f9132b8c1b {
            get {
                return ResourceManager.GetString("543798b5-1b04-4aa6-a32b-48f9132b8c1b", resourceCulture);
            }
        }
        
        internal static string _543f9b3e_6041_40d1_bb9c_4e378cb0e741 {
            get {
                return ResourceManager.GetString("543f9b3e-6041-40d1-bb9c-4e378cb0e741", resourceCulture);
            }
        }
        
        internal static string _54405603_f630_4972_903b_00e3270c7d66 {
            get {
                return ResourceManager.GetString("54405603-f630-4972-903b-00e3270c7d66", resourceCulture);
            }
        }
        
        internal static string _54435ff9_08ce_4b55_b9b3_597b4003bae3 {
            get {
                return ResourceManager.GetString("54435ff9-08ce-4b55-b9b3-597b4003bae3", resourceCulture);
            }
        }
        
        internal static string _544cdc84_39fc_469f_a11f_d89fcdffad4b {
            get {
                return ResourceManager.GetString("544cdc84-39fc-469f-a11f-d89fcdffad4b", resourceCulture);
            }
        }
        
        internal static string _544d3fd5_6717_4551_884d_8e7ec5ab8bd7 {
            get {
                return ResourceManager.GetString("544d3fd5-6717-4551-884d-8e7ec5ab8bd7", resourceCulture);
            }
        }
        
        internal static string _544f40d6_c915_43b8_b8f4_29a784538daf {
            get {
                return ResourceManager.GetString("544f40d6-c915-43b8-b8f4-29a784538daf", resourceCulture);
            }
        }
        
        internal static string _54558e2b_3e8e_4ae0_a8b8_b5dd29831cbb {
            get {
                return ResourceManager.GetString("54558e2b-3e8e-4ae0-a8b8-b5dd29831cbb", resourceCulture);
            }
        }
        
        internal static string _54584349_f560_4285_827e_33aac3617e9a {
            get {
                return ResourceManager.GetString("54584349-f560-4285-827e-33aac3617e9a", resourceCulture);
            }
        }
        
        internal static string _545b54fb_39c3_4ca9_ad00_459026f49bfe {
            get {
                return ResourceManager.GetString("545b54fb-39c3-4ca9-ad00-459026f49bfe", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each key has 36 characters: 32 hex digits in groups of 8-4-4-4-12, joined by 4 hyphens.
        /// The property name adds one leading underscore, so it has 37 characters, and it keeps the
        /// same grouping with underscores in place of the hyphens.
        /// </summary>
        internal static string _5464cd8f_3ca4_40d2_9cb5_2a42e3e9efdd {
            get {
                return ResourceManager.GetString("5464cd8f-3ca4-40d2-9cb5-2a42e3e9efdd", resourceCulture);
            }
        }
        
        internal static string _5465be40_149c_4289_b740_11a750c54969 {
            get {
                return ResourceManager.GetString("5465be40-149c-4289-b740-11a750c54969", resourceCulture);
            }
        }
        
        internal static string _54711f1c_d8b7_4df9_bdbd_6237d7ace9b8 {
            get {
                return ResourceManager.GetString("54711f1c-d8b7-4df9-bdbd-6237d7ace9b8", resourceCulture);
            }
        }
        
        internal static string _54715386_99fa_4dcd_8929_341b6315bf09 {
            get {
                return ResourceManager.GetString("54715386-99fa-4dcd-8929-341b6315bf09", resourceCulture);
            }
        }
        
        internal static string _5473a026_2eab_4c9f_9f02_a7682bf4b7c8 {
            get {
                return ResourceManager.GetString("5473a026-2eab-4c9f-9f02-a7682bf4b7c8", resourceCulture);
            }
        }
        
        internal static string _5474b848_e8be_4451_8595_2cfb1f45fe06 {
            get {
                return ResourceManager.GetString("5474b848-e8be-4451-8595-2cfb1f45fe06", resourceCulture);
            }
        }
        
        internal static string _5474defa_63d0_4438_b625_1f31500ef8fd {
            get {
                return ResourceManager.GetString("5474defa-63d0-4438-b625-1f31500ef8fd", resourceCulture);
            }
        }
        
        internal static string _547b9eb3_0a3b_413f_9711_ebb6061e9e9e {
            get {
                return ResourceManager.GetString("547b9eb3-0a3b-413f-9711-ebb6061e9e9e", resourceCulture);
            }
        }
        
        internal static string _5480c7e5_b22f_463e_84ec_68002344538d {
            get {
                return ResourceManager.GetString("5480c7e5-b22f-463e-84ec-68002344538d", resourceCulture);
            }
        }
        
        internal static string _54842fdd_a06b_4450_b478_c5a1d5e06135 {
            get {
                return ResourceManager.GetString("54842fdd-a06b-4450-b478-c5a1d5e06135", resourceCulture);
            }
        }
        
        internal static string _5485bc09_b9ae_4364_86a9_deaef8b5e24f {
            get {
                return ResourceManager.GetString("5485bc09-b9ae-4364-86a9-deaef8b5e24f", resourceCulture);
            }
        }
        
        internal static string _54891bb4_4d69_4898_a45b_c2491c1f0183 {
            get {
                return ResourceManager.GetString("54891bb4-4d69-4898-a45b-c2491c1f0183", resourceCulture);
            }
        }
        
        internal static string _548b6708_2a12_46dc_bfd5_7720f642007d {
            get {
                return ResourceManager.GetString("548b6708-2a12-46dc-bfd5-7720f642007d", resourceCulture);
            }
        }
        
        internal static string _548bb5d5_b2e2_4b62_a6cd_ecc5589c4d07 {
            get {
                return ResourceManager.GetString("548bb5d5-b2e2-4b62-a6cd-ecc5589c4d07", resourceCulture);
            }
        }
        
        internal static string _548dc8f2_64c9_478c_9877_d375de6bc944 {
            get {
                return ResourceManager.GetString("548dc8f2-64c9-478c-9877-d375de6bc944", resourceCulture);
            }
        }
        
        internal static string _54910633_b0d0_4705_a541_32910a0d3e1b {
            get {
                return ResourceManager.GetString("54910633-b0d0-4705-a541-32910a0d3e1b", resourceCulture);
            }
        }
        
        internal static string _549b261e_428b_4ef4_a5ae_19ecd0808013 {
            get {
                return ResourceManager.GetString("549b261e-428b-4ef4-a5ae-19ecd0808013", resourceCulture);
            }
        }
        
        internal static string _549dcfd8_7c05_4adf_8649_378c1a5b5acb {
            get {
                return ResourceManager.GetString("549dcfd8-7c05-4adf-8649-378c1a5b5acb", resourceCulture);
            }
        }
        
        /// <summary>
        /// These properties take no culture argument and always apply resourceCulture. Code that
        /// needs this key's text in one particular culture, whatever resourceCulture holds, has to
        /// call GetString itself and pass that culture.
        /// </summary>
        internal static string _54adf7ec_3d3f_435c_b3c1_0c63c3d96cd1 {
            get {
                return ResourceManager.GetString("54adf7ec-3d3f-435c-b3c1-0c63c3d96cd1", resourceCulture);
            }
        }
        
        internal static string _54afb6a9_349e_4a6c_a20e_0911024fc8ff {
            get {
                return ResourceManager.GetString("54afb6a9-349e-4a6c-a20e-0911024fc8ff", resourceCulture);
            }
        }
        
        internal static string _54afcb02_53d6_4171_92a4_752c72a6ef73 {
            get {
                return ResourceManager.GetString("54afcb02-53d6-4171-92a4-752c72a6ef73", resourceCulture);
            }
        }
        
        internal static string _54b22730_7d0a_4dc2_b063_af5dacba195d {
            get {
                return ResourceManager.GetString("54b22730-7d0a-4dc2-b063-af5dacba195d", resourceCulture);
            }
        }
        
        internal static string _54b51180_7ffd_46c3_a2c2_375ad43901e4 {
            get {
                return ResourceManager.GetString("54b51180-7ffd-46c3-a2c2-375ad43901e4", resourceCulture);
            }
        }
        
        internal static string _54b5d373_c871_4a84_aca5_5cbce7db5e4a {
            get {
                return ResourceManager.GetString("54b5d373-c871-4a84-aca5-5cbce7db5e4a", resourceCulture);
            }
        }
        
        internal static string _54bd6a7f_a0dd_4b07_9665_63c0dae0c0b5 {
            get {
                return ResourceManager.GetString("54bd6a7f-a0dd-4b07-9665-63c0dae0c0b5", resourceCulture);
            }
        }
        
        internal static string _54bfd668_5798_4251_a685_8ddabb070d91 {
            get {
                return ResourceManager.GetString("54bfd668-5798-4251-a685-8ddabb070d91", resourceCulture);
            }
        }
        
        internal static string _54c1c9cd_708b_44ed_bfc2_8a20ffd4a3a9 {
            get {
                return ResourceManager.GetString("54c1c9cd-708b-44ed-bfc2-8a20ffd4a3a9", resourceCulture);
            }
        }
        
        internal static string _54cc1ff4_f5fa_4acd_99fa_975e1c5a69d0 {
            get {
                return ResourceManager.GetString("54cc1ff4-f5fa-4acd-99fa-975e1c5a69d0", resourceCulture);
            }
        }
        
        internal static string _54ccf2c4_14e8_4b62_aee6_1ea03e6ea686 {
            get {
                return ResourceManager.GetString("54ccf2c4-14e8-4b62-aee6-1ea03e6ea686", resourceCulture);
            }
        }
        
        internal static string _54d05d1b_11d9_4e97_82a1_af46b136556a {
            get {
                return ResourceManager.GetString("54d05d1b-11d9-4e97-82a1-af46b136556a", resourceCulture);
            }
        }
        
        internal static string _54db78e3_1f88_495b_ada7_7fcd806713e1 {
            get {
                return ResourceManager.GetString("54db78e3-1f88-495b-ada7-7fcd806713e1", resourceCulture);
            }
        }
        
        internal static string _54e5a903_343a_48b9_b2bd_a7cf39c60760 {
            get {
                return ResourceManager.GetString("54e5a903-343a-48b9-b2bd-a7cf39c60760", resourceCulture);
            }
        }
        
        internal static string _54e94d65_6205_4ee3_9c04_f51374903353 {
            get {
                return ResourceManager.GetString("54e94d65-6205-4ee3-9c04-f51374903353", resourceCulture);
            }
        }
        
        internal static string _54eaa4a7_625f_4e3b_ad1d_0ea7b5cf1673 {
            get {
                return ResourceManager.GetString("54eaa4a7-625f-4e3b-ad1d-0ea7b5cf1673", resourceCulture);
            }
        }
        
        internal static string _54ee1aa1_2754_4b70_951a_7d4986ffc0b9 {
            get {
                return ResourceManager.GetString("54ee1aa1-2754-4b70-951a-7d4986ffc0b9", resourceCulture);
            }
        }
        
        internal static string _54f049d9_3509_4b9e_ab74_6fa0526f2d68 {
            get {
                return ResourceManager.GetString("54f049d9-3509-4b9e-ab74-6fa0526f2d68", resourceCulture);
            }
        }
        
        internal static string _54f0afaa_e7ad_4066_bb2c_9370cb62197a {
            get {
                return ResourceManager.GetString("54f0afaa-e7ad-4066-bb2c-9370cb62197a", resourceCulture);
            }
        }
        
        internal static string _54f7502a_9645_4f14_b044_0cf6febd8ad0 {
            get {
                return ResourceManager.GetString("54f7502a-9645-4f14-b044-0cf6febd8ad0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns the value stored under the key, never the key itself. Seeing the key
        /// text where the value should be therefore cannot come from this getter.
        /// </summary>
        internal static string _5500f980_5b16_46cc_901a_53309b0bccc8 {
            get {
                return ResourceManager.GetString("5500f980-5b16-46cc-901a-53309b0bccc8", resourceCulture);
            }
        }
        
        internal static string _5501321b_4d6f_4892_8166_8e3c83cf97ab {
            get {
                return ResourceManager.GetString("5501321b-4d6f-4892-8166-8e3c83cf97ab", resourceCulture);
            }
        }
        
        internal static string _55038f54_de50_440d_87bc_aad90b39a987 {
            get {
                return ResourceManager.GetString("55038f54-de50-440d-87bc-aad90b39a987", resourceCulture);
            }
        }
        
        internal static string _5509f617_b477_43f4_81c3_6bb2648f9f4e {
            get {
                return ResourceManager.GetString("5509f617-b477-43f4-81c3-6bb2648f9f4e", resourceCulture);
            }
        }
        
        internal static string _550d6c94_26c3_452a_aa5e_bed17e91eb65 {
            get {
                return ResourceManager.GetString("550d6c94-26c3-452a-aa5e-bed17e91eb65", resourceCulture);
            }
        }
        
        internal static string _5511d386_e11b_4f11_a0c4_eb0819ecdd06 {
            get {
                return ResourceManager.GetString("5511d386-e11b-4f11-a0c4-eb0819ecdd06", resourceCulture);
            }
        }
        
        internal static string _5512e0fb_9bae_4fdb_b061_15915c87fcf8 {
            get {
                return ResourceManager.GetString("5512e0fb-9bae-4fdb-b061-15915c87fcf8", resourceCulture);
            }
        }
        
        internal static string _55172d0f_d09a_485e_8af6_d6064ec577e2 {
            get {
                return ResourceManager.GetString("55172d0f-d09a-485e-8af6-d6064ec577e2", resourceCulture);
            }
        }
        
        internal static string _551810b3_56e3_46ee_9f80_a63b08432650 {
            get {
                return ResourceManager.GetString("551810b3-56e3-46ee-9f80-a63b08432650", resourceCulture);
            }
        }
        
        internal static string _551abaf8_cd91_4e5c_b6bc_387825220e85 {
            get {
                return ResourceManager.GetString("551abaf8-cd91-4e5c-b6bc-387825220e85", resourceCulture);
            }
        }
        
        internal static string _551e0ea6_f843_4561_b4c9_3780d304c546 {
            get {
                return ResourceManager.GetString("551e0ea6-f843-4561-b4c9-3780d304c546", resourceCulture);
            }
        }
        
        internal static string _552797c1_d283_49bf_aaeb_6d71a1143e3f {
            get {
                return ResourceManager.GetString("552797c1-d283-49bf-aaeb-6d71a1143e3f", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading several of these properties one after another does one lookup per read. Code
        /// that uses the same value many times in a loop can keep the returned string in a local
        /// variable, as long as resourceCulture does not change while that local is in use.
        /// </summary>
        internal static string _552a9c84_fa9c_42e2_b320_e315fbcc9fb4 {
            get {
                return ResourceManager.GetString("552a9c84-fa9c-42e2-b320-e315fbcc9fb4", resourceCulture);
            }
        }
        
        internal static string _5530c05c_d627_4b0c_aa5a_b299471007bb {
            get {
                return ResourceManager.GetString("5530c05c-d627-4b0c-aa5a-b299471007bb", resourceCulture);
            }
        }
        
        internal static string _5539852b_68d8_4106_8fc2_8539c65343ed {
            get {
                return ResourceManager.GetString("5539852b-68d8-4106-8fc2-8539c65343ed", resourceCulture);
            }
        }
        
        internal static string _553aafb9_cada_4bb6_abb2_ef9e39d607aa {
            get {
                return ResourceManager.GetString("553aafb9-cada-4bb6-abb2-ef9e39d607aa", resourceCulture);
            }
        }
        
        internal static string _553c4a9a_9bad_4964_bc5a_78d6fc626b6e {
            get {
                return ResourceManager.GetString("553c4a9a-9bad-4964-bc5a-78d6fc626b6e", resourceCulture);
            }
        }
        
        internal static string _553d8f2b_5efa_4aa3_bb9c_b481f04a1251 {
            get {
                return ResourceManager.GetString("553d8f2b-5efa-4aa3-bb9c-b481f04a1251", resourceCulture);
            }
        }
        
        internal static string _55402762_12f9_4b59_ba88_102e62217151 {
            get {
                return ResourceManager.GetString("55402762-12f9-4b59-ba88-102e62217151", resourceCulture);
            }
        }
        
        internal static string _55415ff0_8bb4_4784_b1e3_ae5d83509a13 {
            get {
                return ResourceManager.GetString("55415ff0-8bb4-4784-b1e3-ae5d83509a13", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned text is passed back exactly as stored. Nothing here trims, formats or
        /// escapes it, so any placeholders or markup in the stored value reach the caller just as
        /// they were written.
        /// </summary>
        internal static string _554587b2_b494_4d8d_b445_770072501b43 {
            get {
                return ResourceManager.GetString("554587b2-b494-4d8d-b445-770072501b43", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is the highest one in this part of the class. To keep the ascending order, a
        /// new key that sorts after 554b974d-0818-4572-a99c-f9250049b87f would be added below this
        /// property.
        /// </summary>
        internal static string _554b974d_0818_4572_a99c_f9250049b87f {
            get {
                // The key literal must stay exactly 554b974d-0818-4572-a99c-f9250049b87f, with
                // hyphens and not underscores. A literal copied from the property name, with
                // underscores, would not match the stored entry.
                return ResourceManager.GetString("554b974d-0818-4572-a99c-f9250049b87f", resourceCulture);
            }
        }
    }
}
