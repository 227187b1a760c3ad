/*
 * Exposes 142 read-only static string properties, each of which looks up one string entry by a
 * fixed key through the class's ResourceManager member, passing the class's resourceCulture member
 * as the culture. Each key is the property name with its underscores turned into hyphens, so
 * e01173b6_14e5_40fb_99f8_366aed94ccfc reads the entry "e01173b6-14e5-40fb-99f8-366aed94ccfc". No
 * value is stored: every read runs a new lookup, so the result follows whatever ResourceManager
 * and resourceCulture hold at the moment of the read. The properties share no state beyond those
 * two members, and they can be read in any order.
 */
namespace Solvorio.AccessControl {
    
    
    internal partial class AlsanoUID {
        
        /// <summary>
        /// The first property shows the pattern every other one here repeats: the getter is a
        /// single GetString call, and the string literal, not the property name, decides which
        /// entry comes back. Renaming the property changes only how callers refer to it, and the
        /// compiler flags callers that use the old name. Editing the literal instead points the
        /// property at another entry, and callers still compile with no sign of the change.
        /// </summary>
        internal static string dfe677ea_33a8_4cd5_89d0_e0b64cdcbac0 {
            get {
                // The key and resourceCulture are both read on each call and nothing is cached. If
                // resourceCulture changes between two reads of this property, the two reads can
                // return different text, while the key stays the same.
                return ResourceManager.GetString("dfe677ea-33a8-4cd5-89d0-e0b64cdcbac0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Hyphens are not allowed in C# identifiers, so the property name carries underscores
        /// where the key literal has hyphens. These two spellings are kept apart by hand. Any new
        /// member has to follow the same mapping, or its name will no longer show which key it
        /// reads.
        /// </summary>
        internal static string dfe9f5a7_61a3_4d96_a0a7_2ae4f103e5c1 {
            get {
                return ResourceManager.GetString("dfe9f5a7-61a3-4d96-a0a7-2ae4f103e5c1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Static and get-only: callers read the text through the class name without creating an
        /// instance, and they cannot assign a replacement value through this property.
        /// </summary>
        internal static string dfeb42e5_0866_444c_b69d_276c14aaff69 {
            get {
                return ResourceManager.GetString("dfeb42e5-0866-444c-b69d-276c14aaff69", resourceCulture);
            }
        }
        
        /// <summary>
        /// The members are ordered by key in ascending order, from
        /// dfe677ea-33a8-4cd5-89d0-e0b64cdcbac0 up to e30d0395-baff-4899-959a-0572aae7eb08. Lookups
        /// go by key, not by position, so this order has no effect on results. A member placed out
        /// of order still returns its own entry.
        /// </summary>
        internal static string dff0a8cf_6ce1_4657_8238_c2159f4d752f {
            get {
                return ResourceManager.GetString("dff0a8cf-6ce1-4657-8238-c2159f4d752f", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next one share their first four characters, dff9, and differ only after
        /// that. A lookup compares the whole string, so a key copied with one wrong character reads
        /// a different or absent entry rather than a nearby one.
        /// </summary>
        internal static string dff9e8e2_3c6d_4606_900e_088c8cfb3b99 {
            get {
                return ResourceManager.GetString("dff9e8e2-3c6d-4606-900e-088c8cfb3b99", resourceCulture);
            }
        }
        
        internal static string dff9ef76_4957_4eb4_8a95_a2ba38caf0bd {
            get {
                return ResourceManager.GetString("dff9ef76-4957-4eb4-8a95-a2ba38caf0bd", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked example of the key mapping: the name e01173b6_14e5_40fb_99f8_366aed94ccfc has
        /// four underscores. Replacing each with a hyphen gives
        /// e01173b6-14e5-40fb-99f8-366aed94ccfc, which is the literal on the getter's line. That is
        /// 32 hex digits in groups of 8, 4, 4, 4 and 12, plus 4 hyphens, for 36 characters.
        /// </summary>
        internal static string e01173b6_14e5_40fb_99f8_366aed94ccfc {
            get {
                return ResourceManager.GetString("e01173b6-14e5-40fb-99f8-366aed94ccfc", resourceCulture);
            }
        }
        
        internal static string e01855c4_7cb9_4651_878a_35f998888daa {
            get {
                return ResourceManager.GetString("e01855c4-7cb9-4651-878a-35f998888daa", resourceCulture);
            }
        }
        
        internal static string e01dba94_1eb4_41fc_9a31_3c535ad8c3d4 {
            get {
                return ResourceManager.GetString("e01dba94-1eb4-41fc-9a31-3c535ad8c3d4", resourceCulture);
            }
        }
        
        internal static string e01eb847_26c2_4192_bd1b_e66f0333035d {
            get {
                return ResourceManager.GetString("e01eb847-26c2-4192-bd1b-e66f0333035d", resourceCulture);
            }
        }
        
        internal static string e020b214_0878_421e_bc2c_59cf4eccfc79 {
            get {
                return ResourceManager.GetString("e020b214-0878-421e-bc2c-59cf4eccfc79", resourceCulture);
            }
        }
        
        internal static string e021ee4e_d1c1_4116_944e_36b153db1c45 {
            get {
                return ResourceManager.GetString("e021ee4e-d1c1-4116-944e-36b153db1c45", resourceCulture);
            }
        }
        
        internal static string e022475b_31ea_4791_8380_9997d08ba826 {
            get {
                return ResourceManager.GetString("e022475b-31ea-4791-8380-9997d08ba826", resourceCulture);
            }
        }
        
        internal static string e02b96fd_4777_4485_89d6_57ea0ae4484a {
            get {
                return ResourceManager.GetString("e02b96fd-4777-4485-89d6-57ea0ae4484a", resourceCulture);
            }
        }
        
        internal static string e038dd2f_e37e_405b_a585_e06eb938de16 {
            get {
                return ResourceManager.GetString("e038dd2f-e37e-405b-a585-e06eb938de16", resourceCulture);
            }
        }
        
        internal static string e03e7e25_5b34_4c07_8fac_3d97431d5ac9 {
            get {
                return ResourceManager.GetString("e03e7e25-5b34-4c07-8fac-3d97431d5ac9", resourceCulture);
            }
        }
        
        internal static string e0409b7d_df38_4fae_b6b0_eb0147fdfeff {
            get {
                return ResourceManager.GetString("e0409b7d-df38-4fae-b6b0-eb0147fdfeff", resourceCulture);
            }
        }
        
        /// <summary>
        /// Three neighbouring keys start with e04d: e04d7661, e04db411 and e04dc439. They first
        /// differ at the fifth character, so a search on a short prefix finds all three. Only the
        /// full literal tells which entry this property reads.
        /// </summary>
        internal static string e04d7661_7e05_4c44_b939_38f24da2d2c3 {
            get {
                return ResourceManager.GetString("e04d7661-7e05-4c44-b939-38f24da2d2c3", resourceCulture);
            }
        }
        
        internal static string e04db411_30a6_4292_b0ae_fd02369a5d56 {
            get {
                return ResourceManager.GetString("e04db411-30a6-4292-b0ae-fd02369a5d56", resourceCulture);
            }
        }
        
        internal static string e04dc439_ceba_48a0_b32b_ebc11669547f {
            get {
                return ResourceManager.GetString("e04dc439-ceba-48a0-b32b-ebc11669547f", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter is an expression of type string and passes the GetString result straight
        /// through, with no trimming, formatting or fallback. Callers receive exactly what the
        /// lookup yields.
        /// </summary>
        internal static string e053af5d_0299_42d2_91d7_afe3548c9e92 {
            get {
                return ResourceManager.GetString("e053af5d-0299-42d2-91d7-afe3548c9e92", resourceCulture);
            }
        }
        
        internal static string e05dde74_646b_4574_a50a_7053580ee408 {
            get {
                return ResourceManager.GetString("e05dde74-646b-4574-a50a-7053580ee408", resourceCulture);
            }
        }
        
        internal static string e0678dd0_615b_496f_a70a_7e1301b2b39c {
            get {
                return ResourceManager.GetString("e0678dd0-615b-496f-a70a-7e1301b2b39c", resourceCulture);
            }
        }
        
        internal static string e068a09e_3e0a_4a55_9876_22ec0ae7388a {
            get {
                return ResourceManager.GetString("e068a09e-3e0a-4a55-9876-22ec0ae7388a", resourceCulture);
            }
        }
        
        internal static string e06c86c4_f5ed_4e92_8d53_1e1ba0068c30 {
            get {
                return ResourceManager.GetString("e06c86c4-f5ed-4e92-8d53-1e1ba0068c30", resourceCulture);
            }
        }
        
        internal static string e080e188_e575_418e_b682_cfde89269282 {
            get {
                return ResourceManager.GetString("e080e188-e575-418e-b682-cfde89269282", resourceCulture);
            }
        }
        
        internal static string e0878b00_4b74_45b6_8e23_4d95ec55f208 {
            get {
                return ResourceManager.GetString("e0878b00-4b74-45b6-8e23-4d95ec55f208", resourceCulture);
            }
        }
        
        internal static string e08d451f_9ccd_4fd8_a14e_f793eb812524 {
            get {
                return ResourceManager.GetString("e08d451f-9ccd-4fd8-a14e-f793eb812524", resourceCulture);
            }
        }
        
        internal static string e09013d8_d24c_426d_a98b_988361a4f8c4 {
            get {
                return ResourceManager.GetString("e09013d8-d24c-426d-a98b-988361a4f8c4", resourceCulture);
            }
        }
        
        internal static string e0932fb0_88ec_4dcd_ad78_8fc30345b314 {
            get {
                return ResourceManager.GetString("e0932fb0-88ec-4dcd-ad78-8fc30345b314", resourceCulture);
            }
        }
        
        internal static string e09a1e42_6886_4ddd_93e5_9b8d2dcf9a57 {
            get {
                return ResourceManager.GetString("e09a1e42-6886-4ddd-93e5-9b8d2dcf9a57", resourceCulture);
            }
        }
        
        internal static string e09b4684_5bfb_4e16_b143_4b88f8970d52 {
            get {
                return ResourceManager.GetString("e09b4684-5bfb-4e16-b143-4b88f8970d52", resourceCulture);
            }
        }
        
        internal static string e09e9749_bb1d_4fa7_9de4_16089bd57e30 {
            get {
                return ResourceManager.GetString("e09e9749-bb1d-4fa7-9de4-16089bd57e30", resourceCulture);
            }
        }
        
        internal static string e09f435c_2ec8_469a_91f7_10ec41967af2 {
            get {
                return ResourceManager.GetString("e09f435c-2ec8-469a-91f7-10ec41967af2", resourceCulture);
            }
        }
        
        internal static string e0a4efb5_4bd6_47dd_bc37_956b6ee82ade {
            get {
                return ResourceManager.GetString("e0a4efb5-4bd6-47dd-bc37-956b6ee82ade", resourceCulture);
            }
        }
        
        internal static string e0a6e2f8_7f3e_4bf5_8594_d28cc3d9601f {
            get {
                return ResourceManager.GetString("e0a6e2f8-7f3e-4bf5-8594-d28cc3d9601f", resourceCulture);
            }
        }
        
        internal static string e0a9ada1_090d_4a82_9fd2_beb40820d6d2 {
            get {
                return ResourceManager.GetString("e0a9ada1-090d-4a82-9fd2-beb40820d6d2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every property follows the same shape: one getter, one return, one GetString call with
        /// resourceCulture as the second argument. A member that passes a different culture or
        /// computes its key would break the one-to-one match between name and key that the rest of
        /// the class keeps.
        /// </summary>
        internal static string e0badd82_4f2c_47cb_95d7_d506e74e2cfb {
            get {
                return ResourceManager.GetString("e0badd82-4f2c-47cb-95d7-d506e74e2cfb", resourceCulture);
            }
        }
        
        internal static string e0c2d2d3_ed73_4de9_9dfc_d778203cce7a {
            get {
                return ResourceManager.GetString("e0c2d2d3-ed73-4de9-9dfc-d778203cce7a", resourceCulture);
            }
        }
        
        internal static string e0c5fb1d_d23e_4884_91d3_9b116390ebf5 {
            get {
                return ResourceManager.GetString("e0c5fb1d-d23e-4884-91d3-9b116390ebf5", resourceCulture);
            }
        }
        
        internal static string e0c7615c_5a66_40f7_92dd_fa9cf55278bc {
            get {
                return ResourceManager.GetString("e0c7615c-5a66-40f7-92dd-fa9cf55278bc", resourceCulture);
            }
        }
        
        internal static string e0c9076a_a767_4507_aff4_3c2365f131b0 {
            get {
                return ResourceManager.GetString("e0c9076a-a767-4507-aff4-3c2365f131b0", resourceCulture);
            }
        }
        
        internal static string e0ccd2ca_f2cf_47bf_a938_190520c4b0b6 {
            get {
                return ResourceManager.GetString("e0ccd2ca-f2cf-47bf-a938-190520c4b0b6", resourceCulture);
            }
        }
        
        internal static string e0cd1c82_cfc7_4486_83fa_c83366349d4e {
            get {
                return ResourceManager.GetString("e0cd1c82-cfc7-4486-83fa-c83366349d4e", resourceCulture);
            }
        }
        
        internal static string e0d0f0c9_b4d6_49df_910e_ac3281baa6ce {
            get {
                return ResourceManager.GetString("e0d0f0c9-b4d6-49df-910e-ac3281baa6ce", resourceCulture);
            }
        }
        
        internal static string e0d68067_48da_4453_bfb3_f098fa9d079f {
            get {
                return ResourceManager.GetString("e0d68067-48da-4453-bfb3-f098fa9d079f", resourceCulture);
            }
        }
        
        internal static string e0da44ec_3960_4b9d_a315_6ad2b9aa0d01 {
            get {
                return ResourceManager.GetString("e0da44ec-3960-4b9d-a315-6ad2b9aa0d01", resourceCulture);
            }
        }
        
        internal static string e0e57cbc_9d15_44dd_8deb_be57733e9c07 {
            get {
                return ResourceManager.GetString("e0e57cbc-9d15-44dd-8deb-be57733e9c07", resourceCulture);
            }
        }
        
        internal static string e0ec0227_2d30_489d_b5e7_f2f5b71f5e6e {
            get {
                return ResourceManager.GetString("e0ec0227-2d30-489d-b5e7-f2f5b71f5e6e", resourceCulture);
            }
        }
        
        internal static string e0f4c95c_b773_4143_9673_e386299758b1 {
            get {
                return ResourceManager.GetString("e0f4c95c-b773-4143-9673-e386299758b1", resourceCulture);
            }
        }
        
        internal static string e0f7cc40_9fa3_450a_b9a1_7e85121bec04 {
            get {
                return ResourceManager.GetString("e0f7cc40-9fa3-450a-b9a1-7e85121bec04", resourceCulture);
            }
        }
        
        internal static string e0fb4bc1_c8ca_4815_b315_2982a634b03b {
            get {
                return ResourceManager.GetString("e0fb4bc1-c8ca-4815-b315-2982a634b03b", resourceCulture);
            }
        }
        
        internal static string e101052c_2796_4c46_b706_8e86cc81e3ce {
            get {
                return ResourceManager.GetString("e101052c-2796-4c46-b706-8e86cc81e3ce", resourceCulture);
            }
        }
        
        internal static string e10fa567_dab8_4851_85b4_e84ffa9277e0 {
            get {
                return ResourceManager.GetString("e10fa567-dab8-4851-85b4-e84ffa9277e0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each key literal appears once in the class, and each property reads a distinct entry.
        /// Two properties given the same literal would return the same text under different names.
        /// </summary>
        internal static string e113171a_9ad9_469c_a824_3e886b9d4f14 {
            get {
                return ResourceManager.GetString("e113171a-9ad9-469c-a824-3e886b9d4f14", resourceCulture);
            }
        }
        
        internal static string e118cebc_3816_4e9d_9088_24463284c8a8 {
            get {
                return ResourceManager.GetString("e118cebc-3816-4e9d-9088-24463284c8a8", resourceCulture);
            }
        }
        
        internal static string e11b6c74_067a_4150_aeda_49a57a7eb359 {
            get {
                return ResourceManager.GetString("e11b6c74-067a-4150-aeda-49a57a7eb359", resourceCulture);
            }
        }
        
        internal static string e11dac2a_bd79_464a_bb48_3ae0d886a5a6 {
            get {
                return ResourceManager.GetString("e11dac2a-bd79-464a-bb48-3ae0d886a5a6", resourceCulture);
            }
        }
        
        internal static string e11fc2e0_4646_49ec_b150_f779511d90e7 {
            get {
                return ResourceManager.GetString("e11fc2e0-4646-49ec-b150-f779511d90e7", resourceCulture);
            }
        }
        
        internal static string e1228aad_955a_44df_b37f_1777a4948cf5 {
            get {
                return ResourceManager.GetString("e1228aad-955a-44df-b37f-1777a4948cf5", resourceCulture);
            }
        }
        
        internal static string e1290c88_89bf_498b_a0bd_415433d4cb5d {
            get {
                return ResourceManager.GetString("e1290c88-89bf-498b-a0bd-415433d4cb5d", resourceCulture);
            }
        }
        
        internal static string e13ae16f_cdd1_42fd_abd0_02691610df0c {
            get {
                return ResourceManager.GetString("e13ae16f-cdd1-42fd-abd0-02691610df0c", resourceCulture);
            }
        }
        
        internal static string e13eafc1_7334_48d2_a59a_17a68c5b8848 {
            get {
                return ResourceManager.GetString("e13eafc1-7334-48d2-a59a-17a68c5b8848", resourceCulture);
            }
        }
        
        internal static string e1433139_a047_48d2_acc1_ad02a258efe9 {
            get {
                return ResourceManager.GetString("e1433139-a047-48d2-acc1-ad02a258efe9", resourceCulture);
            }
        }
        
        internal static string e14a23f7_ab38_4954_ab37_55c43b7e0031 {
            get {
                return ResourceManager.GetString("e14a23f7-ab38-4954-ab37-55c43b7e0031", resourceCulture);
            }
        }
        
        internal static string e14ea83f_06e9_468f_8264_ef7e26fbd78b {
            get {
                return ResourceManager.GetString("e14ea83f-06e9-468f-8264-ef7e26fbd78b", resourceCulture);
            }
        }
        
        internal static string e157d129_0f95_47eb_8a12_04c705b5f7ec {
            get {
                return ResourceManager.GetString("e157d129-0f95-47eb-8a12-04c705b5f7ec", resourceCulture);
            }
        }
        
        internal static string e15d4dd8_6841_41a8_9567_cc578634def3 {
            get {
                return ResourceManager.GetString("e15d4dd8-6841-41a8-9567-cc578634def3", resourceCulture);
            }
        }
        
        internal static string e16325e0_4027_4ffd_8e52_2dafdd9d6b78 {
            get {
                return ResourceManager.GetString("e16325e0-4027-4ffd-8e52-2dafdd9d6b78", resourceCulture);
            }
        }
        
        internal static string e16eca1f_bbb6_42cb_b7f1_7c64189dba6b {
            get {
                return ResourceManager.GetString("e16eca1f-bbb6-42cb-b7f1-7c64189dba6b", resourceCulture);
            }
        }
        
        internal static string e1720cc0_cec7_4094_8496_5bb1d50916ce {
            get {
                return ResourceManager.GetString("e1720cc0-cec7-4094-8496-5bb1d50916ce", resourceCulture);
            }
        }
        
        internal static string e17947a0_99b7_4a47_8fc1_e1779b9d3470 {
            get {
                return ResourceManager.GetString("e17947a0-99b7-4a47-8fc1-e1779b9d3470", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the one above share the prefix e179 (e17947a0 and e179f9f4). They are
        /// separate entries, so a copy-paste that takes the wrong one goes unnoticed at compile
        /// time and shows up only in the returned text.
        /// </summary>
        internal static string e179f9f4_1611_4b91_8f6f_59acce07c2da {
            get {
                return ResourceManager.GetString("e179f9f4-1611-4b91-8f6f-59acce07c2da", resourceCulture);
            }
        }
        
        internal static string e17ac899_d95b_4dd7_a25d_e5062d19a4ba {
            get {
                return ResourceManager.GetString("e17ac899-d95b-4dd7-a25d-e5062d19a4ba", resourceCulture);
            }
        }
        
        internal static string e17c44f9_8836_464b_a6a0_eb1ae3f97908 {
            get {
                return ResourceManager.GetString("e17c44f9-8836-464b-a6a0-eb1ae3f97908", resourceCulture);
            }
        }
        
        internal static string e185dd0c_f869_437b_ba7a_21ede9ea7adf {
            get {
                return ResourceManager.GetString("e185dd0c-f869-437b-ba7a-21ede9ea7adf", resourceCulture);
            }
        }
        
        internal static string e18a40f9_f3e8_4b84_8e35_ce5fa4e5373f {
            get {
                return ResourceManager.GetString("e18a40f9-f3e8-4b84-8e35-ce5fa4e5373f", resourceCulture);
            }
        }
        
        internal static string e193a0f7_5371_45bc_93f8_2e8e8d6a09d3 {
            get {
                return ResourceManager.GetString("e193a0f7-5371-45bc-93f8-2e8e8d6a09d3", resourceCulture);
            }
        }
        
        internal static string e1950e5a_b548_44cb_a71e_7d42aeb5b8ca {
            get {
                return ResourceManager.GetString("e1950e5a-b548-44cb-a71e-7d42aeb5b8ca", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key, e1951a35, differs from the one above, e1950e5a, at the fifth character. That
        /// is the closest pair of adjacent first groups in this stretch.
        /// </summary>
        internal static string e1951a35_18ab_46d1_9040_67c782a25b75 {
            get {
                return ResourceManager.GetString("e1951a35-18ab-46d1-9040-67c782a25b75", resourceCulture);
            }
        }
        
        internal static string e199b630_f6c1_4a58_ad8b_11f9987d3573 {
            get {
                return ResourceManager.GetString("e199b630-f6c1-4a58-ad8b-11f9987d3573", resourceCulture);
            }
        }
        
        internal static string e1a22590_71c0_4620_b5ba_1864819a5cfb {
            get {
                return ResourceManager.GetString("e1a22590-71c0-4620-b5ba-1864819a5cfb", resourceCulture);
            }
        }
        
        internal static string e1a6f83f_0b5b_49b1_965e_3229022a802d {
            get {
                return ResourceManager.GetString("e1a6f83f-0b5b-49b1-965e-3229022a802d", resourceCulture);
            }
        }
        
        internal static string e1ad0617_7b21_455c_aad9_0c593f522725 {
            get {
                return ResourceManager.GetString("e1ad0617-7b21-455c-aad9-0c593f522725", resourceCulture);
            }
        }
        
        internal static string e1b7a074_50e2_4b94_9b62_6acae74b25f3 {
            get {
                return ResourceManager.GetString("e1b7a074-50e2-4b94-9b62-6acae74b25f3", resourceCulture);
            }
        }
        
        internal static string e1b9068e_9808_4dbc_a24e_59b63fa6f75b {
            get {
                return ResourceManager.GetString("e1b9068e-9808-4dbc-a24e-59b63fa6f75b", resourceCulture);
            }
        }
        
        internal static string e1b97db9_a56b_44c5_97e3_7bf00fcbb028 {
            get {
                return ResourceManager.GetString("e1b97db9-a56b-44c5-97e3-7bf00fcbb028", resourceCulture);
            }
        }
        
        internal static string e1ca9201_7896_40a1_ae0d_3ab87873c92a {
            get {
                return ResourceManager.GetString("e1ca9201-7896-40a1-ae0d-3ab87873c92a", resourceCulture);
            }
        }
        
        internal static string e1cccf57_eaff_41f0_9ae9_6e7bcda53fed {
            get {
                return ResourceManager.GetString("e1cccf57-eaff-41f0-9ae9-6e7bcda53fed", resourceCulture);
            }
        }
        
        internal static string e1d0548f_75ba_46f6_afae_711419a55eb8 {
            get {
                return ResourceManager.GetString("e1d0548f-75ba-46f6-afae-711419a55eb8", resourceCulture);
            }
        }
        
        internal static string e1d6d92a_ae71_43d9_b9ec_5f951eda84af {
            get {
                return ResourceManager.GetString("e1d6d92a-ae71-43d9-b9ec-5f951eda84af", resourceCulture);
            }
        }
        
        internal static string e1d883cf_6a3a_40bb_8b27_703d1589656f {
            get {
                return ResourceManager.GetString("e1d883cf-6a3a-40bb-8b27-703d1589656f", resourceCulture);
            }
        }
        
        internal static string e1dd57c1_09a3_411c_a01a_a50470daea94 {
            get {
                return ResourceManager.GetString("e1dd57c1-09a3-411c-a01a-a50470daea94", resourceCulture);
            }
        }
        
        internal static string e1e7c160_a1fc_47f8_bc5f_d8855ee6226c {
            get {
                return ResourceManager.GetString("e1e7c160-a1fc-47f8-bc5f-d8855ee6226c", resourceCulture);
            }
        }
        
        internal static string e1edef3d_783e_4938_99d7_27a94bbc6467 {
            get {
                return ResourceManager.GetString("e1edef3d-783e-4938-99d7-27a94bbc6467", resourceCulture);
            }
        }
        
        internal static string e1f8469d_e7e7_45f3_8257_51169401c41a {
            get {
                return ResourceManager.GetString("e1f8469d-e7e7-45f3-8257-51169401c41a", resourceCulture);
            }
        }
        
        internal static string e1ffd3ba_d065_4f0d_92b6_de828bbf152a {
            get {
                return ResourceManager.GetString("e1ffd3ba-d065-4f0d-92b6-de828bbf152a", resourceCulture);
            }
        }
        
        /// <summary>
        /// Up to here every key begins with dfe, dff, e0 or e1; from this member on, keys begin
        /// with e2 or e3. The ascending order holds across that boundary: e1ffd3ba is followed by
        /// e2002fdd.
        /// </summary>
        internal static string e2002fdd_0ef9_4c1a_81fd_412723718ca5 {
            get {
                return ResourceManager.GetString("e2002fdd-0ef9-4c1a-81fd-412723718ca5", resourceCulture);
            }
        }
        
        internal static string e20c365c_b3a6_4559_98be_a878b5a1104c {
            get {
                return ResourceManager.GetString("e20c365c-b3a6-4559-98be-a878b5a1104c", resourceCulture);
            }
        }
        
        internal static string e20d310c_fb76_401e_9af1_3bf4402df16b {
            get {
                return ResourceManager.GetString("e20d310c-fb76-401e-9af1-3bf4402df16b", resourceCulture);
            }
        }
        
        internal static string e21024ea_1dc7_42ab_951d_dfa40f4a16cd {
            get {
                return ResourceManager.GetString("e21024ea-1dc7-42ab-951d-dfa40f4a16cd", resourceCulture);
            }
        }
        
        internal static string e2157036_533f_4748_8475_70266a5d17ac {
            get {
                return ResourceManager.GetString("e2157036-533f-4748-8475-70266a5d17ac", resourceCulture);
            }
        }
        
        internal static string e21946d4_852f_49a8_af6f_1416227a6549 {
            get {
                return ResourceManager.GetString("e21946d4-852f-49a8-af6f-1416227a6549", resourceCulture);
            }
        }
        
        internal static string e2202383_9957_4c38_bbc8_014dfc4c95a3 {
            get {
                return ResourceManager.GetString("e2202383-9957-4c38-bbc8-014dfc4c95a3", resourceCulture);
            }
        }
        
        internal static string e22c49c0_afc9_4f76_82c3_71464f0580e8 {
            get {
                return ResourceManager.GetString("e22c49c0-afc9-4f76-82c3-71464f0580e8", resourceCulture);
            }
        }
        
        internal static string e23aa417_b921_44a6_937e_1c4cbd97221a {
            get {
                return ResourceManager.GetString("e23aa417-b921-44a6-937e-1c4cbd97221a", resourceCulture);
            }
        }
        
        internal static string e2430b5d_e86b_47f2_9d4e_ac5bb62b7833 {
            get {
                return ResourceManager.GetString("e2430b5d-e86b-47f2-9d4e-ac5bb62b7833", resourceCulture);
            }
        }
        
        internal static string e24b6cdb_a6a4_4d5e_ba95_4142501ef0b0 {
            get {
                return ResourceManager.GetString("e24b6cdb-a6a4-4d5e-ba95-4142501ef0b0", resourceCulture);
            }
        }
        
        internal static string e24ef68e_68ec_40f7_ba32_996b88926012 {
            get {
                return ResourceManager.GetString("e24ef68e-68ec-40f7-ba32-996b88926012", resourceCulture);
            }
        }
        
        internal static string e25ae4f2_4299_4894_a263_b943c2bee638 {
            get {
                return ResourceManager.GetString("e25ae4f2-4299-4894-a263-b943c2bee638", resourceCulture);
            }
        }
        
        internal static string e25cd12d_1eeb_4971_9047_250d006d882a {
            get {
                return ResourceManager.GetString("e25cd12d-1eeb-4971-9047-250d006d882a", resourceCulture);
            }
        }
        
        internal static string e260b816_1c29_448f_8dea_a8ef5f26339e {
            get {
                return ResourceManager.GetString("e260b816-1c29-448f-8dea-a8ef5f26339e", resourceCulture);
            }
        }
        
        internal static string e266c3f1_9c34_411e_bd4a_063e6435add6 {
            get {
                return ResourceManager.GetString("e266c3f1-9c34-411e-bd4a-063e6435add6", resourceCulture);
            }
        }
        
        internal static string e2674523_3d04_40fe_aacb_be98ee027a0e {
            get {
                return ResourceManager.GetString("e2674523-3d04-40fe-aacb-be98ee027a0e", resourceCulture);
            }
        }
        
        /// <summary>
        /// The pair e2674523 and e267d296 shares the prefix e267. As with the other close pairs,
        /// the full 36-character literal is the only thing that separates their lookups.
        /// </summary>
        internal static string e267d296_da24_4679_805e_5d937e99f89e {
            get {
                return ResourceManager.GetString("e267d296-da24-4679-805e-5d937e99f89e", resourceCulture);
            }
        }
        
        internal static string e279e7c7_01f6_4a19_a04c_36e27dfe0a52 {
            get {
                return ResourceManager.GetString("e279e7c7-01f6-4a19-a04c-36e27dfe0a52", resourceCulture);
            }
        }
        
        internal static string e2865703_5b26_48a6_82e5_a80e401d590d {
            get {
                return ResourceManager.GetString("e2865703-5b26-48a6-82e5-a80e401d590d", resourceCulture);
            }
        }
        
        internal static string e288ce34_d809_4ed9_8dc0_2f935944ee7e {
            get {
                return ResourceManager.GetString("e288ce34-d809-4ed9-8dc0-2f935944ee7e", resourceCulture);
            }
        }
        
        internal static string e28d30d7_a15d_4d3a_ad52_2e2cc9787b56 {
            get {
                return ResourceManager.GetString("e28d30d7-a15d-4d3a-ad52-2e2cc9787b56", resourceCulture);
            }
        }
        
        internal static string e29783da_589f_47c0_ba27_8ac44b8ad351 {
            get {
                return ResourceManager.GetString("e29783da-589f-47c0-ba27-8ac44b8ad351", resourceCulture);
            }
        }
        
        internal static string e29c0da2_d7b5_4bd7_a762_fac40978d48d {
            get {
                return ResourceManager.GetString("e29c0da2-d7b5-4bd7-a762-fac40978d48d", resourceCulture);
            }
        }
        
        internal static string e2aa5164_a4bd_46b8_82a7_f17b6b455e95 {
            get {
                return ResourceManager.GetString("e2aa5164-a4bd-46b8-82a7-f17b6b455e95", resourceCulture);
            }
        }
        
        internal static string e2ac5f54_0871_4c9a_b934_794a97fa3d16 {
            get {
                return ResourceManager.GetString("e2ac5f54-0871-4c9a-b934-794a97fa3d16", resourceCulture);
            }
        }
        
        internal static string e2b35bc7_cc7a_4801_9db3_f279706c437f {
            get {
                return ResourceManager.GetString("e2b35bc7-cc7a-4801-9db3-f279706c437f", resourceCulture);
            }
        }
        
        internal static string e2bf9728_33ad_4716_a26a_5544a4f627c7 {
            get {
                return ResourceManager.GetString("e2bf9728-33ad-4716-a26a-5544a4f627c7", resourceCulture);
            }
        }
        
        internal static string e2c07ffa_f861_4097_af71_e479ca4656d0 {
            get {
                return ResourceManager.GetString("e2c07ffa-f861-4097-af71-e479ca4656d0", resourceCulture);
            }
        }
        
        internal static string e2c798a7_36c9_4c17_8c1b_b52b6f06c2d8 {
            get {
                return ResourceManager.GetString("e2c798a7-36c9-4c17-8c1b-b52b6f06c2d8", resourceCulture);
            }
        }
        
        internal static string e2c968fa_e83a_4448_9e75_440fa919eb2b {
            get {
                return ResourceManager.GetString("e2c968fa-e83a-4448-9e75-440fa919eb2b", resourceCulture);
            }
        }
        
        internal static string e2d21b01_75ce_482d_b85a_04eb839d17f7 {
            get {
                return ResourceManager.GetString("e2d21b01-75ce-482d-b85a-04eb839d17f7", resourceCulture);
            }
        }
        
        internal static string e2d50006_9336_439c_85ad_3b567b7a708b {
            get {
                return ResourceManager.GetString("e2d50006-9336-439c-85ad-3b567b7a708b", resourceCulture);
            }
        }
        
        internal static string e2da5ded_7b9e_4e98_8388_293f627098ba {
            get {
                return ResourceManager.GetString("e2da5ded-7b9e-4e98-8388-293f627098ba", resourceCulture);
            }
        }
        
        /// <summary>
        /// The keys e2da5ded and e2da7cd1 share the prefix e2da, and e2db113a follows right after.
        /// Three adjacent entries agree on their first three characters, e2d.
        /// </summary>
        internal static string e2da7cd1_669e_48f5_b728_ec9f5ed10872 {
            get {
                return ResourceManager.GetString("e2da7cd1-669e-48f5-b728-ec9f5ed10872", resourceCulture);
            }
        }
        
        internal static string e2db113a_e3fd_4613_baf4_77168ecbb8f5 {
            get {
                return ResourceManager.GetString("e2db113a-e3fd-4613-baf4-77168ecbb8f5", resourceCulture);
            }
        }
        
        internal static string e2dfabbe_faa0_4ad0_a3ae_5932516607d2 {
            get {
                return ResourceManager.GetString("e2dfabbe-faa0-4ad0-a3ae-5932516607d2", resourceCulture);
            }
        }
        
        internal static string e2e89e47_8b18_4296_9888_fe4579e4cff4 {
            get {
                return ResourceManager.GetString("e2e89e47-8b18-4296-9888-fe4579e4cff4", resourceCulture);
            }
        }
        
        internal static string e2ea0289_6120_437c_931b_334da4b1c3d3 {
            get {
                return ResourceManager.GetString("e2ea0289-6120-437c-931b-334da4b1c3d3", resourceCulture);
            }
        }
        
        internal static string e2f280e0_61f7_476d_a528_ca10a5cebca2 {
            get {
                return ResourceManager.GetString("e2f280e0-61f7-476d-a528-ca10a5cebca2", resourceCulture);
            }
        }
        
        internal static string e2f68c15_3917_4a6e_8307_e1f2c8b0cfd6 {
            get {
                return ResourceManager.GetString("e2f68c15-3917-4a6e-8307-e1f2c8b0cfd6", resourceCulture);
            }
        }
        
        internal static string e301cb57_629a_4190_9e0c_5a12f1ef7b08 {
            get {
                return ResourceManager.GetString("e301cb57-629a-4190-9e0c-5a12f1ef7b08", resourceCulture);
            }
        }
        
        internal static string e30a10eb_b24a_497d_9b86_515ce8ba75bc {
            get {
                return ResourceManager.GetString("e30a10eb-b24a-497d-9b86-515ce8ba75bc", resourceCulture);
            }
        }
        
        internal static string e30cbe80_c156_410e_8890_7358cdc5c781 {
            get {
                return ResourceManager.GetString("e30cbe80-c156-410e-8890-7358cdc5c781", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last member holds the largest key in this class,
        /// e30d0395-baff-4899-959a-0572aae7eb08. A new key that sorts above it keeps the ascending
        /// order if placed after this property. Lookup results are the same whatever its position.
        /// </summary>
        internal static string e30d0395_baff_4899_959a_0572aae7eb08 {
            get {
                return ResourceManager.GetString("e30d0395-baff-4899-959a-0572aae7eb08", resourceCulture);
            }
        }
    }
}
