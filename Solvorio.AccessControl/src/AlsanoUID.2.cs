/*
 * Exposes a block of culture-dependent string lookups as static read-only properties of AlsanoUID.
 * Each getter passes one fixed key, together with the shared resourceCulture value, to
 * ResourceManager.GetString and hands back whatever comes out. Nothing is cached or checked, so
 * every read repeats the lookup and uses the culture held at that moment. Each key is its property
 * name without the leading underscore and with underscores turned into hyphens. The properties do
 * not depend on one another and can be read in any order.
 */
namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        /// <summary>
        /// Every property in this block follows one recipe: a static getter with no setter. Callers
        /// read it as AlsanoUID._13ca9edc_8157_45d5_a431_6e580bde2838 with no instance, and
        /// assigning to it is a compile error. The key passed to the lookup is the name traced
        /// back: drop the leading underscore and turn each underscore into a hyphen, giving
        /// 13ca9edc-8157-45d5-a431-6e580bde2838.
        /// </summary>
        internal static string _13ca9edc_8157_45d5_a431_6e580bde2838 {
            get {
                // The lookup runs on every read, not once when the type loads. Two reads of this
                // property can therefore return different strings if resourceCulture changes
                // between them. Whatever GetString yields is returned as is, null included; no
                // check or fallback sits between the lookup and the caller.
                return ResourceManager.GetString("13ca9edc-8157-45d5-a431-6e580bde2838", resourceCulture);
            }
        }
        
        /// <summary>
        /// The leading underscore is required by the language, because a C# identifier cannot begin
        /// with a digit and this key begins with 13. Hyphens are not legal in identifiers either,
        /// so the name carries underscores where the key has hyphens.
        /// </summary>
        internal static string _13ceca63_0414_4f1a_a059_e0cf84b6c376 {
            get {
                // The literal here is 36 characters long: 32 hex digits in groups of 8, 4, 4, 4
                // and 12, joined by four hyphens. The property name is 37 characters because of
                // the extra leading underscore. Comparing those lengths is a quick check that no
                // character was dropped when an accessor was copied.
                return ResourceManager.GetString("13ceca63-0414-4f1a-a059-e0cf84b6c376", resourceCulture);
            }
        }
        
        /// <summary>
        /// Name and key are tied only by convention, and the compiler does not link them. Renaming
        /// this property leaves the lookup on 13d6e146-6bb9-4bfa-866c-f5efc7c4ee67. Editing the key
        /// string alone makes the property fetch a different entry under an unchanged name. Neither
        /// change causes a build error.
        /// </summary>
        internal static string _13d6e146_6bb9_4bfa_866c_f5efc7c4ee67 {
            get {
                return ResourceManager.GetString("13d6e146-6bb9-4bfa-866c-f5efc7c4ee67", resourceCulture);
            }
        }
        
        /// <summary>
        /// Entries in this block run in ascending order of key, compared character by character.
        /// For example, 13d6e146 comes before 13db59d6 because the digit 6 sorts before the letter
        /// b. C# gives member order no meaning, so the order only helps a reader find an entry.
        /// Placing a new accessor at its sorted position keeps the block searchable by eye.
        /// </summary>
        internal static string _13db59d6_f53f_42a2_9768_12756f0f2d42 {
            get {
                // The key is an ordinary string literal, so no compile-time step checks that an
                // entry with this exact key exists for the lookup to find. A mistyped key builds
                // cleanly and shows up only when the property is read and GetString returns
                // whatever it gives for an unknown key.
                return ResourceManager.GetString("13db59d6-f53f-42a2-9768-12756f0f2d42", resourceCulture);
            }
        }
        
        internal static string _13e2d1a2_d3cd_46e1_bfaa_6ce148521509 {
            get {
                return ResourceManager.GetString("13e2d1a2-d3cd-46e1-bfaa-6ce148521509", resourceCulture);
            }
        }
        
        internal static string _13e3310c_794f_482e_a97f_b7296f35c6a1 {
            get {
                return ResourceManager.GetString("13e3310c-794f-482e-a97f-b7296f35c6a1", resourceCulture);
            }
        }
        
        internal static string _13e55480_92c7_4216_9dea_fee3658439de {
            get {
                return ResourceManager.GetString("13e55480-92c7-4216-9dea-fee3658439de", resourceCulture);
            }
        }
        
        internal static string _13e69963_9ec2_4e1d_b98a_3e565ec6e710 {
            get {
                return ResourceManager.GetString("13e69963-9ec2-4e1d-b98a-3e565ec6e710", resourceCulture);
            }
        }
        
        /// <summary>
        /// This accessor and the next two have keys starting 13ec, 13ed and 13ee, which differ only
        /// in their fourth character. When editing near them, comparing the whole key against the
        /// name matters more than glancing at its start.
        /// </summary>
        internal static string _13ec6745_b594_4835_b50d_6b3d4f83c319 {
            get {
                return ResourceManager.GetString("13ec6745-b594-4835-b50d-6b3d4f83c319", resourceCulture);
            }
        }
        
        internal static string _13edc273_3553_4b05_82d9_8f76763a7c5f {
            get {
                return ResourceManager.GetString("13edc273-3553-4b05-82d9-8f76763a7c5f", resourceCulture);
            }
        }
        
        internal static string _13eecbe1_1da7_46d9_9d80_30c754adf138 {
            get {
                return ResourceManager.GetString("13eecbe1-1da7-46d9-9d80-30c754adf138", resourceCulture);
            }
        }
        
        internal static string _13f5e353_3ede_47fc_9261_236bdea327af {
            get {
                return ResourceManager.GetString("13f5e353-3ede-47fc-9261-236bdea327af", resourceCulture);
            }
        }
        
        internal static string _1401d874_94ab_4d55_8123_27e90e60c319 {
            get {
                return ResourceManager.GetString("1401d874-94ab-4d55-8123-27e90e60c319", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next, 14039cb7-21e6-4a10-a866-7077fb184292, share their first four
        /// characters 1403. The fifth character decides their order: 6 comes before 9. A slip while
        /// copying between such close neighbours can silently point an accessor at the other entry.
        /// </summary>
        internal static string _14036d22_6dd0_4171_ab89_6288d631849f {
            get {
                return ResourceManager.GetString("14036d22-6dd0-4171-ab89-6288d631849f", resourceCulture);
            }
        }
        
        internal static string _14039cb7_21e6_4a10_a866_7077fb184292 {
            get {
                return ResourceManager.GetString("14039cb7-21e6-4a10-a866-7077fb184292", resourceCulture);
            }
        }
        
        /// <summary>
        /// This getter is static and names ResourceManager and resourceCulture without a qualifier.
        /// Both must therefore be members reachable in a static context from AlsanoUID; an instance
        /// member under either name would not compile here. The two values are the only state any
        /// accessor in this block reads.
        /// </summary>
        internal static string _1406354c_c958_4ec9_a4db_8ad5d7359dd9 {
            get {
                return ResourceManager.GetString("1406354c-c958-4ec9-a4db-8ad5d7359dd9", resourceCulture);
            }
        }
        
        internal static string _1407dbda_7125_40b3_b2a7_25f5ee8add3e {
            get {
                return ResourceManager.GetString("1407dbda-7125-40b3-b2a7-25f5ee8add3e", resourceCulture);
            }
        }
        
        internal static string _14092c7c_f0e5_4933_91cc_b209d5104de8 {
            get {
                return ResourceManager.GetString("14092c7c-f0e5-4933-91cc-b209d5104de8", resourceCulture);
            }
        }
        
        internal static string _140ad1b8_86f3_45d2_accc_11ea7c3abcad {
            get {
                return ResourceManager.GetString("140ad1b8-86f3-45d2-accc-11ea7c3abcad", resourceCulture);
            }
        }
        
        internal static string _140d0796_52dc_4772_b325_c9a3a2991082 {
            get {
                return ResourceManager.GetString("140d0796-52dc-4772-b325-c9a3a2991082", resourceCulture);
            }
        }
        
        internal static string _1413c5ae_12b9_408d_b390_e103c4d90057 {
            get {
                return ResourceManager.GetString("1413c5ae-12b9-408d-b390-e103c4d90057", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every accessor reads the same resourceCulture, so changing that value switches the
        /// culture for all of them at once. There is no per-property culture. Nothing in this block
        /// lets one accessor look up its key under a culture different from its neighbours.
        /// </summary>
        internal static string _1419a2c4_abf1_49cf_b99c_d3516338c245 {
            get {
                return ResourceManager.GetString("1419a2c4-abf1-49cf-b99c-d3516338c245", resourceCulture);
            }
        }
        
        internal static string _141bfff7_cdd3_4dde_bc4e_e7df12c5096e {
            get {
                return ResourceManager.GetString("141bfff7-cdd3-4dde-bc4e-e7df12c5096e", resourceCulture);
            }
        }
        
        internal static string _141cee0e_1721_4c48_a0f8_2a4ab4a1b49e {
            get {
                return ResourceManager.GetString("141cee0e-1721-4c48-a0f8-2a4ab4a1b49e", resourceCulture);
            }
        }
        
        internal static string _141d4b8b_8059_448c_b519_d5552747c504 {
            get {
                return ResourceManager.GetString("141d4b8b-8059-448c-b519-d5552747c504", resourceCulture);
            }
        }
        
        internal static string _141d88ca_8f39_4d1a_823c_41b0aad0d756 {
            get {
                return ResourceManager.GetString("141d88ca-8f39-4d1a-823c-41b0aad0d756", resourceCulture);
            }
        }
        
        internal static string _14206f4c_5c01_43bd_a111_acd83d3db4e6 {
            get {
                return ResourceManager.GetString("14206f4c-5c01-43bd-a111-acd83d3db4e6", resourceCulture);
            }
        }
        
        internal static string _142dd60b_cd20_4388_81e3_5ec127e425bd {
            get {
                return ResourceManager.GetString("142dd60b-cd20-4388-81e3-5ec127e425bd", resourceCulture);
            }
        }
        
        /// <summary>
        /// The internal modifier limits these accessors to the declaring assembly, plus any
        /// assembly granted access to its internals. A text search for uses should try both forms
        /// of the identifier. Code referring to the property carries the underscored name, while
        /// anything holding the raw key carries the hyphenated form.
        /// </summary>
        internal static string _1435c89a_f1a0_463a_9ac8_a1861ed0b782 {
            get {
                return ResourceManager.GetString("1435c89a-f1a0-463a-9ac8-a1861ed0b782", resourceCulture);
            }
        }
        
        internal static string _14382c9d_8474_426b_92cc_aca6f48c0298 {
            get {
                return ResourceManager.GetString("14382c9d-8474-426b-92cc-aca6f48c0298", resourceCulture);
            }
        }
        
        internal static string _143c2105_bbe4_449e_ae77_e0a1cec04e05 {
            get {
                return ResourceManager.GetString("143c2105-bbe4-449e-ae77-e0a1cec04e05", resourceCulture);
            }
        }
        
        internal static string _1443419c_7ae4_43a2_976f_765e34389fb8 {
            get {
                return ResourceManager.GetString("1443419c-7ae4-43a2-976f-765e34389fb8", resourceCulture);
            }
        }
        
        internal static string _1447703f_932c_4845_8523_7ac01b3e7c91 {
            get {
                return ResourceManager.GetString("1447703f-932c-4845-8523-7ac01b3e7c91", resourceCulture);
            }
        }
        
        internal static string _14534278_c265_48c5_8308_4f7d20aed328 {
            get {
                return ResourceManager.GetString("14534278-c265-48c5-8308-4f7d20aed328", resourceCulture);
            }
        }
        
        internal static string _1461e17a_6976_45de_acce_ed8f7a503514 {
            get {
                return ResourceManager.GetString("1461e17a-6976-45de-acce-ed8f7a503514", resourceCulture);
            }
        }
        
        internal static string _146f4124_a401_432d_90ad_f02090f6cbc8 {
            get {
                return ResourceManager.GetString("146f4124-a401-432d-90ad-f02090f6cbc8", resourceCulture);
            }
        }
        
        internal static string _1473e165_7bfc_446a_b9a2_5ff9315e6cfb {
            get {
                return ResourceManager.GetString("1473e165-7bfc-446a-b9a2-5ff9315e6cfb", resourceCulture);
            }
        }
        
        internal static string _147a4faf_0cd2_408c_854b_c8910338225d {
            get {
                return ResourceManager.GetString("147a4faf-0cd2-408c-854b-c8910338225d", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next differ first at their sixth character: 147c226f comes before
        /// 147cc76a because the digit 2 sorts before the letter c. Digits sorting ahead of letters
        /// is the rule behind most of the ordering in this block.
        /// </summary>
        internal static string _147c226f_4d2c_4c8f_92bc_96eae5da8370 {
            get {
                return ResourceManager.GetString("147c226f-4d2c-4c8f-92bc-96eae5da8370", resourceCulture);
            }
        }
        
        internal static string _147cc76a_2fbf_4c40_86ee_7611215dc26d {
            get {
                return ResourceManager.GetString("147cc76a-2fbf-4c40-86ee-7611215dc26d", resourceCulture);
            }
        }
        
        internal static string _1482dac5_d266_47dc_b03a_b4dbcba4d042 {
            get {
                return ResourceManager.GetString("1482dac5-d266-47dc-b03a-b4dbcba4d042", resourceCulture);
            }
        }
        
        internal static string _1485325d_8468_434a_ac89_8e418316c3f5 {
            get {
                return ResourceManager.GetString("1485325d-8468-434a-ac89-8e418316c3f5", resourceCulture);
            }
        }
        
        internal static string _1489be2c_83de_4ff1_ac8d_4d449a563c1d {
            get {
                return ResourceManager.GetString("1489be2c-83de-4ff1-ac8d-4d449a563c1d", resourceCulture);
            }
        }
        
        internal static string _148b0d66_b51c_4874_ae75_8c3799cdaf4e {
            get {
                return ResourceManager.GetString("148b0d66-b51c-4874-ae75-8c3799cdaf4e", resourceCulture);
            }
        }
        
        internal static string _148efad4_4dc6_4a96_be2f_75739ae24849 {
            get {
                return ResourceManager.GetString("148efad4-4dc6-4a96-be2f-75739ae24849", resourceCulture);
            }
        }
        
        internal static string _14988c5e_e6ca_4650_9f0b_99499781b25d {
            get {
                return ResourceManager.GetString("14988c5e-e6ca-4650-9f0b-99499781b25d", resourceCulture);
            }
        }
        
        internal static string _149d3e2e_397e_45f7_8b78_fd99a0724877 {
            get {
                return ResourceManager.GetString("149d3e2e-397e-45f7-8b78-fd99a0724877", resourceCulture);
            }
        }
        
        internal static string _149ddc46_c85e_44b1_9de5_359682c2407b {
            get {
                return ResourceManager.GetString("149ddc46-c85e-44b1-9de5-359682c2407b", resourceCulture);
            }
        }
        
        internal static string _14a9814d_93c3_4421_9e31_a3c45b46e610 {
            get {
                return ResourceManager.GetString("14a9814d-93c3-4421-9e31-a3c45b46e610", resourceCulture);
            }
        }
        
        internal static string _14aa2688_06d0_4295_ae8a_a60585e4cee4 {
            get {
                return ResourceManager.GetString("14aa2688-06d0-4295-ae8a-a60585e4cee4", resourceCulture);
            }
        }
        
        internal static string _14ba6efe_f3c5_4db8_b2d0_463b6d3f4c03 {
            get {
                return ResourceManager.GetString("14ba6efe-f3c5-4db8-b2d0-463b6d3f4c03", resourceCulture);
            }
        }
        
        internal static string _14be0f27_c71e_488e_9fdf_9452ada57a33 {
            get {
                return ResourceManager.GetString("14be0f27-c71e-488e-9fdf-9452ada57a33", resourceCulture);
            }
        }
        
        internal static string _14be8868_4917_4255_8cf6_960c2a2f0e5e {
            get {
                return ResourceManager.GetString("14be8868-4917-4255-8cf6-960c2a2f0e5e", resourceCulture);
            }
        }
        
        internal static string _14c60c21_4256_4f2c_a984_ad0ce095eac4 {
            get {
                return ResourceManager.GetString("14c60c21-4256-4f2c-a984-ad0ce095eac4", resourceCulture);
            }
        }
        
        internal static string _14c6b5e3_1cf3_45b0_8460_50a9a791aedb {
            get {
                return ResourceManager.GetString("14c6b5e3-1cf3-45b0-8460-50a9a791aedb", resourceCulture);
            }
        }
        
        internal static string _14cd8e6b_96c7_4b97_9ca2_9ab7d65094df {
            get {
                return ResourceManager.GetString("14cd8e6b-96c7-4b97-9ca2-9ab7d65094df", resourceCulture);
            }
        }
        
        internal static string _14cebdb2_5a73_4eb2_b787_3bca436642e7 {
            get {
                return ResourceManager.GetString("14cebdb2-5a73-4eb2-b787-3bca436642e7", resourceCulture);
            }
        }
        
        internal static string _14d0d402_9f6a_4f92_9ecb_2b7768b1c773 {
            get {
                return ResourceManager.GetString("14d0d402-9f6a-4f92-9ecb-2b7768b1c773", resourceCulture);
            }
        }
        
        internal static string _14d35838_6499_4767_acc6_53228f588240 {
            get {
                return ResourceManager.GetString("14d35838-6499-4767-acc6-53228f588240", resourceCulture);
            }
        }
        
        internal static string _14e3d99f_1bd4_478a_896d_c3f8cbc5d649 {
            get {
                return ResourceManager.GetString("14e3d99f-1bd4-478a-896d-c3f8cbc5d649", resourceCulture);
            }
        }
        
        internal static string _14e44cf9_e851_4128_b69b_bd5cd222c339 {
            get {
                return ResourceManager.GetString("14e44cf9-e851-4128-b69b-bd5cd222c339", resourceCulture);
            }
        }
        
        internal static string _14f13564_1b91_45ba_b783_87e604f4f205 {
            get {
                return ResourceManager.GetString("14f13564-1b91-45ba-b783-87e604f4f205", resourceCulture);
            }
        }
        
        internal static string _15081e12_f481_43e4_bf89_25cd5b14029b {
            get {
                return ResourceManager.GetString("15081e12-f481-43e4-bf89-25cd5b14029b", resourceCulture);
            }
        }
        
        internal static string _150a0fd0_6846_4587_aa14_de3a9f836eb9 {
            get {
                return ResourceManager.GetString("150a0fd0-6846-4587-aa14-de3a9f836eb9", resourceCulture);
            }
        }
        
        internal static string _15106941_fac4_419b_abf7_86fb3bd8d803 {
            get {
                return ResourceManager.GetString("15106941-fac4-419b-abf7-86fb3bd8d803", resourceCulture);
            }
        }
        
        internal static string _151aac7d_933a_42b6_8881_59354ffe36f1 {
            get {
                return ResourceManager.GetString("151aac7d-933a-42b6-8881-59354ffe36f1", resourceCulture);
            }
        }
        
        internal static string _1522b49c_8867_4b60_b8d1_860935e082bb {
            get {
                return ResourceManager.GetString("1522b49c-8867-4b60-b8d1-860935e082bb", resourceCulture);
            }
        }
        
        internal static string _1528338a_f16b_4a90_adf1_2c485fc84e5c {
            get {
                return ResourceManager.GetString("1528338a-f16b-4a90-adf1-2c485fc84e5c", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next, 1530f745, match through 1530 and split at the fifth character, e
        /// against f. Both letters place them next to each other in the ordering. When adding a key
        /// starting 1530, check the fifth and later characters to find its slot.
        /// </summary>
        internal static string _1530ee5e_58e1_4a5e_9eeb_b7cc412adbea {
            get {
                return ResourceManager.GetString("1530ee5e-58e1-4a5e-9eeb-b7cc412adbea", resourceCulture);
            }
        }
        
        internal static string _1530f745_6607_4a85_8c03_db1a0987ef14 {
            get {
                return ResourceManager.GetString("1530f745-6607-4a85-8c03-db1a0987ef14", resourceCulture);
            }
        }
        
        internal static string _1538e647_1737_41ff_b009_b6f7d431cff4 {
            get {
                return ResourceManager.GetString("1538e647-1737-41ff-b009-b6f7d431cff4", resourceCulture);
            }
        }
        
        internal static string _153b0f06_eab8_4270_ae80_6ce3ef066ced {
            get {
                return ResourceManager.GetString("153b0f06-eab8-4270-ae80-6ce3ef066ced", resourceCulture);
            }
        }
        
        internal static string _153bfb5b_9e90_463a_b756_caebf00d24fb {
            get {
                return ResourceManager.GetString("153bfb5b-9e90-463a-b756-caebf00d24fb", resourceCulture);
            }
        }
        
        internal static string _1546828a_a93f_497b_88d3_c246f0552c4d {
            get {
                return ResourceManager.GetString("1546828a-a93f-497b-88d3-c246f0552c4d", resourceCulture);
            }
        }
        
        internal static string _1558063a_236b_43ae_b69c_e060dcf0f892 {
            get {
                return ResourceManager.GetString("1558063a-236b-43ae-b69c-e060dcf0f892", resourceCulture);
            }
        }
        
        internal static string _155ac731_ea7e_4f37_991a_77f58cd1c47a {
            get {
                return ResourceManager.GetString("155ac731-ea7e-4f37-991a-77f58cd1c47a", resourceCulture);
            }
        }
        
        internal static string _155f381a_4639_4bf8_9735_96d1e66c07b5 {
            get {
                return ResourceManager.GetString("155f381a-4639-4bf8-9735-96d1e66c07b5", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key, 156539d5, comes before the next one, 1565d0f1, because at the fifth character
        /// the digit 3 sorts before the letter d. The rest of each key plays no part in deciding
        /// their order.
        /// </summary>
        internal static string _156539d5_a7d8_474b_9725_fac07cc2869e {
            get {
                return ResourceManager.GetString("156539d5-a7d8-474b-9725-fac07cc2869e", resourceCulture);
            }
        }
        
        internal static string _1565d0f1_6456_45f0_b07c_6ff25169670d {
            get {
                return ResourceManager.GetString("1565d0f1-6456-45f0-b07c-6ff25169670d", resourceCulture);
            }
        }
        
        internal static string _156638fa_2279_4ca4_ab60_bac4764cdaf2 {
            get {
                return ResourceManager.GetString("156638fa-2279-4ca4-ab60-bac4764cdaf2", resourceCulture);
            }
        }
        
        internal static string _156e80ce_d5fd_4e98_90d1_bc06b98b6fd6 {
            get {
                return ResourceManager.GetString("156e80ce-d5fd-4e98-90d1-bc06b98b6fd6", resourceCulture);
            }
        }
        
        internal static string _156f1018_8636_4175_98d8_784de068fd90 {
            get {
                return ResourceManager.GetString("156f1018-8636-4175-98d8-784de068fd90", resourceCulture);
            }
        }
        
        internal static string _1570ee90_fde4_4f74_9af0_f2a9b27ba03b {
            get {
                return ResourceManager.GetString("1570ee90-fde4-4f74-9af0-f2a9b27ba03b", resourceCulture);
            }
        }
        
        internal static string _157ee6fe_af70_460e_ba10_9406798f5318 {
            get {
                return ResourceManager.GetString("157ee6fe-af70-460e-ba10-9406798f5318", resourceCulture);
            }
        }
        
        internal static string _1580d8ec_0be5_4b7c_bbe2_5dab7ac9a0c4 {
            get {
                return ResourceManager.GetString("1580d8ec-0be5-4b7c-bbe2-5dab7ac9a0c4", resourceCulture);
            }
        }
        
        internal static string _158519fe_5b03_4981_be0c_46dd9382649b {
            get {
                return ResourceManager.GetString("158519fe-5b03-4981-be0c-46dd9382649b", resourceCulture);
            }
        }
        
        internal static string _159139d2_bc42_4b12_9411_b7e83db721c7 {
            get {
                return ResourceManager.GetString("159139d2-bc42-4b12-9411-b7e83db721c7", resourceCulture);
            }
        }
        
        internal static string _1591f15d_d682_4f23_861d_fff450cc678a {
            get {
                return ResourceManager.GetString("1591f15d-d682-4f23-861d-fff450cc678a", resourceCulture);
            }
        }
        
        internal static string _15988b8a_25bc_4744_a6ec_7b327db78b07 {
            get {
                return ResourceManager.GetString("15988b8a-25bc-4744-a6ec-7b327db78b07", resourceCulture);
            }
        }
        
        internal static string _15a08ac1_e0e1_4cd9_80a7_6ff077c2a096 {
            get {
                return ResourceManager.GetString("15a08ac1-e0e1-4cd9-80a7-6ff077c2a096", resourceCulture);
            }
        }
        
        internal static string _15a15848_1456_4f49_83d3_5426019b7472 {
            get {
                return ResourceManager.GetString("15a15848-1456-4f49-83d3-5426019b7472", resourceCulture);
            }
        }
        
        internal static string _15a4928d_3acd_486b_bdb4_2c4f7dfab609 {
            get {
                return ResourceManager.GetString("15a4928d-3acd-486b-bdb4-2c4f7dfab609", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next, 15a97285, agree on their first four characters 15a9 and differ at
        /// the fifth, 6 against 7. That makes them one of the closest pairs in the block and easy
        /// to swap by mistake.
        /// </summary>
        internal static string _15a96b6a_1227_46db_b038_4cc73a5b3c4f {
            get {
                return ResourceManager.GetString("15a96b6a-1227-46db-b038-4cc73a5b3c4f", resourceCulture);
            }
        }
        
        internal static string _15a97285_6894_40d9_a1b4_79dda7481cbf {
            get {
                return ResourceManager.GetString("15a97285-6894-40d9-a1b4-79dda7481cbf", resourceCulture);
            }
        }
        
        internal static string _15ab62ee_58c3_45cb_b7e3_37b4aebf3c90 {
            get {
                return ResourceManager.GetString("15ab62ee-58c3-45cb-b7e3-37b4aebf3c90", resourceCulture);
            }
        }
        
        internal static string _15aed7f7_80b4_4844_b2a6_62d69863134d {
            get {
                return ResourceManager.GetString("15aed7f7-80b4-4844-b2a6-62d69863134d", resourceCulture);
            }
        }
        
        internal static string _15b29e2a_50fb_440d_a7bd_9908cc59fb6f {
            get {
                return ResourceManager.GetString("15b29e2a-50fb-440d-a7bd-9908cc59fb6f", resourceCulture);
            }
        }
        
        internal static string _15bd37e4_527d_4efd_bfe5_6295e765e1c5 {
            get {
                return ResourceManager.GetString("15bd37e4-527d-4efd-bfe5-6295e765e1c5", resourceCulture);
            }
        }
        
        internal static string _15c5f01b_ea70_4a91_8f48_e541e864a450 {
            get {
                return ResourceManager.GetString("15c5f01b-ea70-4a91-8f48-e541e864a450", resourceCulture);
            }
        }
        
        internal static string _15ca8da2_20fb_4714_b7c4_aad4dff87d44 {
            get {
                return ResourceManager.GetString("15ca8da2-20fb-4714-b7c4-aad4dff87d44", resourceCulture);
            }
        }
        
        internal static string _15cd8ce2_8e5a_4322_b547_fd2a698317ef {
            get {
                return ResourceManager.GetString("15cd8ce2-8e5a-4322-b547-fd2a698317ef", resourceCulture);
            }
        }
        
        internal static string _15d5f260_35f2_48cf_b30e_cd8ccdfb3f4b {
            get {
                return ResourceManager.GetString("15d5f260-35f2-48cf-b30e-cd8ccdfb3f4b", resourceCulture);
            }
        }
        
        internal static string _15d6ac8a_96d0_41f8_ae1f_17126cae066a {
            get {
                return ResourceManager.GetString("15d6ac8a-96d0-41f8-ae1f-17126cae066a", resourceCulture);
            }
        }
        
        internal static string _15daf395_43eb_4589_a632_9af2d91a7df3 {
            get {
                return ResourceManager.GetString("15daf395-43eb-4589-a632-9af2d91a7df3", resourceCulture);
            }
        }
        
        internal static string _15de37e7_8a6a_469d_9b0d_38779489bb6b {
            get {
                return ResourceManager.GetString("15de37e7-8a6a-469d-9b0d-38779489bb6b", resourceCulture);
            }
        }
        
        internal static string _15e5ede1_ccaa_4d97_9f00_0efc71a1f7ca {
            get {
                return ResourceManager.GetString("15e5ede1-ccaa-4d97-9f00-0efc71a1f7ca", resourceCulture);
            }
        }
        
        internal static string _15ea61d8_17e7_48e6_96be_d12257ea2ced {
            get {
                return ResourceManager.GetString("15ea61d8-17e7-48e6-96be-d12257ea2ced", resourceCulture);
            }
        }
        
        internal static string _15f24590_9a9c_4e1b_94ec_d2e539e1bb3f {
            get {
                return ResourceManager.GetString("15f24590-9a9c-4e1b-94ec-d2e539e1bb3f", resourceCulture);
            }
        }
        
        /// <summary>
        /// This accessor closes the run of keys beginning 15, and the next opens the 16 run. The
        /// second character decides their order, 5 against 6. So 15fbdec2 precedes 1601f590 even
        /// though f is larger than 0 at the third position.
        /// </summary>
        internal static string _15fbdec2_f522_4ac0_8581_dd7bf968e180 {
            get {
                return ResourceManager.GetString("15fbdec2-f522-4ac0-8581-dd7bf968e180", resourceCulture);
            }
        }
        
        internal static string _1601f590_0596_4d43_ad38_72d990c7ef23 {
            get {
                return ResourceManager.GetString("1601f590-0596-4d43-ad38-72d990c7ef23", resourceCulture);
            }
        }
        
        internal static string _16033574_23f1_483a_8de8_e1953d55d1ac {
            get {
                return ResourceManager.GetString("16033574-23f1-483a-8de8-e1953d55d1ac", resourceCulture);
            }
        }
        
        internal static string _160493ca_bdaa_43ee_9ccb_aa334010c1a9 {
            get {
                return ResourceManager.GetString("160493ca-bdaa-43ee-9ccb-aa334010c1a9", resourceCulture);
            }
        }
        
        internal static string _1605da93_35d5_48a8_ac03_f032a52c5fcf {
            get {
                return ResourceManager.GetString("1605da93-35d5-48a8-ac03-f032a52c5fcf", resourceCulture);
            }
        }
        
        internal static string _16093552_c705_4aaf_b680_7083f3f85987 {
            get {
                return ResourceManager.GetString("16093552-c705-4aaf-b680-7083f3f85987", resourceCulture);
            }
        }
        
        internal static string _160ccf0c_b6c7_4bde_9e8c_f7737a2f6793 {
            get {
                return ResourceManager.GetString("160ccf0c-b6c7-4bde-9e8c-f7737a2f6793", resourceCulture);
            }
        }
        
        /// <summary>
        /// The previous key, 160ccf0c, and this one, 162b2aa5, leave a wide gap in the ordering. A
        /// new key starting, say, 1615 would be placed between the previous accessor and this one,
        /// and its accessor would follow the same getter recipe.
        /// </summary>
        internal static string _162b2aa5_eb40_47e2_8c4d_2e045dfc6496 {
            get {
                return ResourceManager.GetString("162b2aa5-eb40-47e2-8c4d-2e045dfc6496", resourceCulture);
            }
        }
        
        internal static string _1634cfce_ca06_4ccc_8c39_e929f5200f6e {
            get {
                return ResourceManager.GetString("1634cfce-ca06-4ccc-8c39-e929f5200f6e", resourceCulture);
            }
        }
        
        internal static string _1638b7e3_c264_4975_a012_274178c4640d {
            get {
                return ResourceManager.GetString("1638b7e3-c264-4975-a012-274178c4640d", resourceCulture);
            }
        }
        
        internal static string _163c35de_0e41_4c6a_a5ec_616c5d692c85 {
            get {
                return ResourceManager.GetString("163c35de-0e41-4c6a-a5ec-616c5d692c85", resourceCulture);
            }
        }
        
        internal static string _16414549_c59b_4324_8939_4a3dd762749b {
            get {
                return ResourceManager.GetString("16414549-c59b-4324-8939-4a3dd762749b", resourceCulture);
            }
        }
        
        internal static string _1643a4af_28e5_4da4_86c1_516a3d77dfd7 {
            get {
                return ResourceManager.GetString("1643a4af-28e5-4da4-86c1-516a3d77dfd7", resourceCulture);
            }
        }
        
        internal static string _164734fb_bbae_472a_b94b_64253b29275e {
            get {
                return ResourceManager.GetString("164734fb-bbae-472a-b94b-64253b29275e", resourceCulture);
            }
        }
        
        internal static string _164b29b2_7157_465b_88cf_c6c466a59da1 {
            get {
                return ResourceManager.GetString("164b29b2-7157-465b-88cf-c6c466a59da1", resourceCulture);
            }
        }
        
        internal static string _164ffb5c_505c_4bb5_8253_c108c4ea5cfb {
            get {
                return ResourceManager.GetString("164ffb5c-505c-4bb5-8253-c108c4ea5cfb", resourceCulture);
            }
        }
        
        internal static string _1652b1f6_58ae_4a6a_a77a_c287bccfb2b2 {
            get {
                return ResourceManager.GetString("1652b1f6-58ae-4a6a-a77a-c287bccfb2b2", resourceCulture);
            }
        }
        
        internal static string _165d9cf2_0b6b_4045_9b2c_46cb4ee204fd {
            get {
                return ResourceManager.GetString("165d9cf2-0b6b-4045-9b2c-46cb4ee204fd", resourceCulture);
            }
        }
        
        internal static string _165f309e_b5dd_4981_a152_e17694e54f39 {
            get {
                return ResourceManager.GetString("165f309e-b5dd-4981-a152-e17694e54f39", resourceCulture);
            }
        }
        
        internal static string _1668f21b_1adb_4c00_9f3f_f1efeea66ebe {
            get {
                return ResourceManager.GetString("1668f21b-1adb-4c00-9f3f-f1efeea66ebe", resourceCulture);
            }
        }
        
        internal static string _166c26a9_dd39_4f22_86ba_06c934ed2a88 {
            get {
                return ResourceManager.GetString("166c26a9-dd39-4f22-86ba-06c934ed2a88", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter has no side effects besides the lookup it delegates to. Reading this property
        /// in a debugger watch, a log statement or a conditional therefore does not change any
        /// state held in this block.
        /// </summary>
        internal static string _166f7b9a_7248_4379_9cfb_edeea2ed5874 {
            get {
                return ResourceManager.GetString("166f7b9a-7248-4379-9cfb-edeea2ed5874", resourceCulture);
            }
        }
        
        internal static string _16827f61_f244_4b42_ab8d_84b065147b5e {
            get {
                return ResourceManager.GetString("16827f61-f244-4b42-ab8d-84b065147b5e", resourceCulture);
            }
        }
        
        internal static string _1683567d_4251_4d23_8b73_69e710445548 {
            get {
                return ResourceManager.GetString("1683567d-4251-4d23-8b73-69e710445548", resourceCulture);
            }
        }
        
        internal static string _16960f1e_0e3b_47a9_986a_7d0eef004817 {
            get {
                return ResourceManager.GetString("16960f1e-0e3b-47a9-986a-7d0eef004817", resourceCulture);
            }
        }
        
        internal static string _169b103c_8bed_43df_a990_c85c06cb3f34 {
            get {
                return ResourceManager.GetString("169b103c-8bed-43df-a990-c85c06cb3f34", resourceCulture);
            }
        }
        
        internal static string _169c52b6_713b_4fc7_9319_0de8b21d2c0f {
            get {
                return ResourceManager.GetString("169c52b6-713b-4fc7-9319-0de8b21d2c0f", resourceCulture);
            }
        }
        
        internal static string _16a189fe_72c8_4464_8c5e_3443f06c6707 {
            get {
                return ResourceManager.GetString("16a189fe-72c8-4464-8c5e-3443f06c6707", resourceCulture);
            }
        }
        
        internal static string _16aa9f05_8b1c_4a05_8071_4027e80aaa04 {
            get {
                return ResourceManager.GetString("16aa9f05-8b1c-4a05-8071-4027e80aaa04", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key follows 16aa9f05 and differs at the fifth character, 9 against d. The
        /// digit-before-letter rule places this accessor after that one. Both share the prefix
        /// 16aa, so the full key is worth checking when editing either.
        /// </summary>
        internal static string _16aad4e5_c528_44fe_9df8_8ffb8dbb8f2b {
            get {
                return ResourceManager.GetString("16aad4e5-c528-44fe-9df8-8ffb8dbb8f2b", resourceCulture);
            }
        }
        
        internal static string _16ae8039_6c66_4ff4_9577_4e2746e34a9c {
            get {
                return ResourceManager.GetString("16ae8039-6c66-4ff4-9577-4e2746e34a9c", resourceCulture);
            }
        }
        
        internal static string _16b86eb9_2502_48e1_8a33_ecfb77217170 {
            get {
                return ResourceManager.GetString("16b86eb9-2502-48e1-8a33-ecfb77217170", resourceCulture);
            }
        }
        
        internal static string _16bbca2d_5f50_496f_bf42_8d53e10fda80 {
            get {
                return ResourceManager.GetString("16bbca2d-5f50-496f-bf42-8d53e10fda80", resourceCulture);
            }
        }
        
        internal static string _16bd54ef_3122_4425_b587_6db1abc5c600 {
            get {
                return ResourceManager.GetString("16bd54ef-3122-4425-b587-6db1abc5c600", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key, 16bd9108, is the highest in the block. It follows 16bd54ef because the fifth
        /// character 5 sorts before 9. Any key that sorts after 16bd9108 would be added below this
        /// accessor to keep the block's ascending order.
        /// </summary>
        internal static string _16bd9108_c296_4456_aea8_902cfdee9a8f {
            get {
                // Last accessor in this part of the class. The ResourceManager and resourceCulture
                // members it relies on are declared elsewhere in the partial class AlsanoUID.
                return ResourceManager.GetString("16bd9108-c296-4456-aea8-902cfdee9a8f", resourceCulture);
            }
        }
    }
}
