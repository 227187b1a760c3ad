/*
 * Serves a run of localized strings as static, read-only properties of AlsanoUID, and each getter
 * looks up one fixed key. A read passes that key and the class-level resourceCulture to GetString
 * on the class-level ResourceManager member, then returns the result straight to the caller.
 * Nothing is cached, checked or changed on the way, so every read is a fresh lookup. The getters
 * share only those two members and never write them, so the properties can be read in any order.
 * Each property name is its key with a leading underscore and with hyphens turned into
 * underscores, and the entries run in ascending order of key.
 */
using System.Text;
namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        /// <summary>
        /// Reading this property fetches the string stored under key
        /// 496599d5-6e63-44fb-a60d-ff762ae558b1. The identifier is that key with an underscore in
        /// front, because a C# identifier may not begin with a digit, and with each hyphen changed
        /// to an underscore, because hyphens are not legal in identifiers.
        /// </summary>
        internal static string _496599d5_6e63_44fb_a60d_ff762ae558b1 {
            get {
                // The key literal, not the property name, decides which resource is read, so
                // change the two together. A typo in the literal still compiles, but GetString
                // then looks up a different name, and the getter hands back whatever comes out
                // without checking it.
                return ResourceManager.GetString("496599d5-6e63-44fb-a60d-ff762ae558b1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The name of this property differs from the one above only after its first three hex
        /// digits (496a versus 4965). Copy the whole key when you reference an entry rather than
        /// matching a prefix by eye.
        /// </summary>
        internal static string _496ab595_a3ab_4463_8141_c9da5f6fbf92 {
            get {
                return ResourceManager.GetString("496ab595-a3ab-4463-8141-c9da5f6fbf92", resourceCulture);
            }
        }
        
        /// <summary>
        /// Being static, this property needs no AlsanoUID instance: a caller writes
        /// AlsanoUID._497470f1_070d_4ffe_9b56_65bbed08959d and gets the string for key
        /// 497470f1-070d-4ffe-9b56-65bbed08959d under whatever resourceCulture holds at that
        /// moment.
        /// </summary>
        internal static string _497470f1_070d_4ffe_9b56_65bbed08959d {
            get {
                return ResourceManager.GetString("497470f1-070d-4ffe-9b56-65bbed08959d", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property has only a getter, so callers cannot assign a replacement string through
        /// it. The value can only change through the resource data itself or through the culture
        /// the lookup uses.
        /// </summary>
        internal static string _4975992e_4c7e_438f_a276_97c7b7114bd9 {
            get {
                return ResourceManager.GetString("4975992e-4c7e-438f-a276-97c7b7114bd9", resourceCulture);
            }
        }
        
        /// <summary>
        /// resourceCulture is read on every call rather than captured once. If it changes between
        /// two reads of this property, the second read can return a different localized string,
        /// while a copy the caller saved earlier stays as it was.
        /// </summary>
        internal static string _497bce6e_c5a7_4ee7_8dbe_0458557f84f3 {
            get {
                return ResourceManager.GetString("497bce6e-c5a7-4ee7-8dbe-0458557f84f3", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString is not wrapped in any try or catch here, so any exception it raises for this
        /// key passes straight out of the property to the code that read it.
        /// </summary>
        internal static string _49849cb5_dd69_43e7_b07f_bd8d6d97181e {
            get {
                return ResourceManager.GetString("49849cb5-dd69-43e7-b07f-bd8d6d97181e", resourceCulture);
            }
        }
        
        internal static string _49920e4a_9148_4333_9bc0_102beb79721c {
            get {
                return ResourceManager.GetString("49920e4a-9148-4333-9bc0-102beb79721c", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here the key 4997febd-227e-44d9-922e-799c541ae638 becomes
        /// _4997febd_227e_44d9_922e_799c541ae638: one underscore is added at the front and the four
        /// hyphens become four underscores. The digits and letters stay in the same order and case.
        /// </summary>
        internal static string _4997febd_227e_44d9_922e_799c541ae638 {
            get {
                return ResourceManager.GetString("4997febd-227e-44d9-922e-799c541ae638", resourceCulture);
            }
        }
        
        /// <summary>
        /// The next two entries show the sort order at work: 49988acf comes before 499b52b7 because
        /// the keys are ordered as lowercase hex text, and at the fourth character 8 sorts ahead of
        /// b.
        /// </summary>
        internal static string _49988acf_c42e_48c1_984b_dd46b15c128d {
            get {
                return ResourceManager.GetString("49988acf-c42e-48c1-984b-dd46b15c128d", resourceCulture);
            }
        }
        
        internal static string _499b52b7_edc6_4a3b_9547_b816e6404795 {
            get {
                return ResourceManager.GetString("499b52b7-edc6-4a3b-9547-b816e6404795", resourceCulture);
            }
        }
        
        /// <summary>
        /// A duplicate entry cannot slip in unnoticed. Since the name comes from the key
        /// one-to-one, a second property for 49a46f6f-abd2-4997-82d3-a3fdb126c930 written the same
        /// way would be a duplicate member and fail to compile.
        /// </summary>
        internal static string _49a46f6f_abd2_4997_82d3_a3fdb126c930 {
            get {
                return ResourceManager.GetString("49a46f6f-abd2-4997-82d3-a3fdb126c930", resourceCulture);
            }
        }
        
        internal static string _49ac08fc_5e75_43f4_a12e_f3e018baed41 {
            get {
                return ResourceManager.GetString("49ac08fc-5e75-43f4-a12e-f3e018baed41", resourceCulture);
            }
        }
        
        /// <summary>
        /// internal visibility limits this property, like the class, to code in the same assembly.
        /// Other assemblies cannot read the string through it.
        /// </summary>
        internal static string _49b264a4_d12d_467e_af87_e8aa6f982dd4 {
            get {
                return ResourceManager.GetString("49b264a4-d12d-467e-af87-e8aa6f982dd4", resourceCulture);
            }
        }
        
        internal static string _49c44cc5_73ad_4ee7_88cc_ef93b462f908 {
            get {
                return ResourceManager.GetString("49c44cc5-73ad-4ee7-88cc-ef93b462f908", resourceCulture);
            }
        }
        
        internal static string _49c5af38_1fe6_40de_a5d5_2b2659a52d97 {
            get {
                return ResourceManager.GetString("49c5af38-1fe6-40de-a5d5-2b2659a52d97", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter is a single expression with no branches, so its only inputs are the fixed
        /// key, the current resourceCulture and the state of ResourceManager. Two reads with those
        /// unchanged give the same text.
        /// </summary>
        internal static string _49cacd7d_2ae0_4dd9_885b_05db026b374e {
            get {
                return ResourceManager.GetString("49cacd7d-2ae0-4dd9-885b-05db026b374e", resourceCulture);
            }
        }
        
        internal static string _49cdfb1e_71a3_4c26_af31_95b30eee1eea {
            get {
                return ResourceManager.GetString("49cdfb1e-71a3-4c26-af31-95b30eee1eea", resourceCulture);
            }
        }
        
        internal static string _49d60cc7_f404_4f16_a3ff_b341a729c142 {
            get {
                return ResourceManager.GetString("49d60cc7-f404-4f16-a3ff-b341a729c142", resourceCulture);
            }
        }
        
        internal static string _49e2182c_1b57_43e3_aff8_be594e03f856 {
            get {
                return ResourceManager.GetString("49e2182c-1b57-43e3-aff8-be594e03f856", resourceCulture);
            }
        }
        
        /// <summary>
        /// Take care with this entry and the next: 49e5dde1 and 49e5efb5 share their first five hex
        /// digits. Editing the key of one by hand while looking at the other is an easy way to
        /// point a property at the wrong resource.
        /// </summary>
        internal static string _49e5dde1_f21e_448b_8c49_0d2a8d5f7604 {
            get {
                return ResourceManager.GetString("49e5dde1-f21e-448b-8c49-0d2a8d5f7604", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key, 49e5efb5-2ae6-4fb0-aafd-5e38664ad25c, sorts after 49e5dde1-... because e comes
        /// after d at the sixth character, which keeps the ascending key order the entries follow.
        /// </summary>
        internal static string _49e5efb5_2ae6_4fb0_aafd_5e38664ad25c {
            get {
                return ResourceManager.GetString("49e5efb5-2ae6-4fb0-aafd-5e38664ad25c", resourceCulture);
            }
        }
        
        internal static string _49fc9b60_2997_414c_80bc_93a1437274d9 {
            get {
                return ResourceManager.GetString("49fc9b60-2997-414c-80bc-93a1437274d9", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first key here moves from the 49 prefix to 4a. Under the hex text ordering, a new
        /// key such as one beginning 49ff belongs above this entry and below
        /// _49fc9b60_2997_414c_80bc_93a1437274d9.
        /// </summary>
        internal static string _4a08c605_56cd_46e9_9052_9883e8fea657 {
            get {
                return ResourceManager.GetString("4a08c605-56cd-46e9-9052-9883e8fea657", resourceCulture);
            }
        }
        
        internal static string _4a0c102d_f6cb_48c6_a504_bcece7c9845a {
            get {
                return ResourceManager.GetString("4a0c102d-f6cb-48c6-a504-bcece7c9845a", resourceCulture);
            }
        }
        
        internal static string _4a1216dd_108f_4034_b5ac_8152d01580f2 {
            get {
                return ResourceManager.GetString("4a1216dd-108f-4034-b5ac-8152d01580f2", resourceCulture);
            }
        }
        
        internal static string _4a156073_ff51_41bd_abf1_f77468add7ff {
            get {
                return ResourceManager.GetString("4a156073-ff51-41bd-abf1-f77468add7ff", resourceCulture);
            }
        }
        
        internal static string _4a189a82_59de_4727_baa0_e9ff623acf2e {
            get {
                return ResourceManager.GetString("4a189a82-59de-4727-baa0-e9ff623acf2e", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal passed to GetString is the only place the hyphenated key form appears. The
        /// property name can never hold hyphens, so searching the code for a key copied from
        /// resource data finds this line, not the identifier.
        /// </summary>
        internal static string _4a1d6500_a32c_4c8c_8437_29f2ea8ac744 {
            get {
                return ResourceManager.GetString("4a1d6500-a32c-4c8c-8437-29f2ea8ac744", resourceCulture);
            }
        }
        
        internal static string _4a2f3ae8_4a2c_488a_9e92_8bfc99948b40 {
            get {
                return ResourceManager.GetString("4a2f3ae8-4a2c-488a-9e92-8bfc99948b40", resourceCulture);
            }
        }
        
        internal static string _4a319cac_36d0_49b0_adc7_5087c06cf528 {
            get {
                return ResourceManager.GetString("4a319cac-36d0-49b0-adc7-5087c06cf528", resourceCulture);
            }
        }
        
        internal static string _4a362a0f_fb55_4e46_b5f8_0fc52e287fb4 {
            get {
                return ResourceManager.GetString("4a362a0f-fb55-4e46-b5f8-0fc52e287fb4", resourceCulture);
            }
        }
        
        internal static string _4a3816f9_5824_4a20_9813_dd47ecfbeae3 {
            get {
                return ResourceManager.GetString("4a3816f9-5824-4a20-9813-dd47ecfbeae3", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter in this block, this one does no null handling. If GetString has
        /// nothing for key 4a404e83-89ca-402b-b28e-68cc0891caae, the caller receives that outcome
        /// as is, and must be ready for it where it uses the text.
        /// </summary>
        internal static string _4a404e83_89ca_402b_b28e_68cc0891caae {
            get {
                return ResourceManager.GetString("4a404e83-89ca-402b-b28e-68cc0891caae", resourceCulture);
            }
        }
        
        internal static string _4a4e1dc5_7a7a_484e_a286_6a31a7c3374d {
            get {
                return ResourceManager.GetString("4a4e1dc5-7a7a-484e-a286-6a31a7c3374d", resourceCulture);
            }
        }
        
        internal static string _4a564546_2561_4754_9d31_1847eed3ab52 {
            get {
                return ResourceManager.GetString("4a564546-2561-4754-9d31-1847eed3ab52", resourceCulture);
            }
        }
        
        internal static string _4a5b0c38_e06c_45d4_aab4_5143d65cfcb4 {
            get {
                return ResourceManager.GetString("4a5b0c38-e06c-45d4-aab4-5143d65cfcb4", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry and the next both start with 4a66 or 4a67 and differ in the remaining digits.
        /// The name of each still maps back to exactly one key by reversing the rule: drop the
        /// leading underscore and turn underscores back into hyphens.
        /// </summary>
        internal static string _4a668457_6e94_4919_83f5_cf88dc5323b8 {
            get {
                return ResourceManager.GetString("4a668457-6e94-4919-83f5-cf88dc5323b8", resourceCulture);
            }
        }
        
        internal static string _4a67e9a3_3e68_4dfc_a174_32bc1445f810 {
            get {
                return ResourceManager.GetString("4a67e9a3-3e68-4dfc-a174-32bc1445f810", resourceCulture);
            }
        }
        
        internal static string _4a6f8a82_2e43_4e05_b4d3_2945d7e804f6 {
            get {
                return ResourceManager.GetString("4a6f8a82-2e43-4e05-b4d3-2945d7e804f6", resourceCulture);
            }
        }
        
        internal static string _4a75f60b_1ed9_4f65_ac1a_c795772bd198 {
            get {
                return ResourceManager.GetString("4a75f60b-1ed9-4f65-ac1a-c795772bd198", resourceCulture);
            }
        }
        
        internal static string _4a77ce64_9bd0_4c53_91bb_84d65bb80b25 {
            get {
                return ResourceManager.GetString("4a77ce64-9bd0-4c53-91bb-84d65bb80b25", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked reverse mapping: from _4a7c0a6b_ce71_4e8d_8bab_689f9bf1ef8a, removing the first
        /// character gives 4a7c0a6b_ce71_4e8d_8bab_689f9bf1ef8a, and swapping the four underscores
        /// for hyphens gives the literal 4a7c0a6b-ce71-4e8d-8bab-689f9bf1ef8a used below.
        /// </summary>
        internal static string _4a7c0a6b_ce71_4e8d_8bab_689f9bf1ef8a {
            get {
                return ResourceManager.GetString("4a7c0a6b-ce71-4e8d-8bab-689f9bf1ef8a", resourceCulture);
            }
        }
        
        internal static string _4a7e5dd4_6ddd_4bab_b37d_2aafdfb87c92 {
            get {
                return ResourceManager.GetString("4a7e5dd4-6ddd-4bab-b37d-2aafdfb87c92", resourceCulture);
            }
        }
        
        internal static string _4a818823_fbd5_45a8_80a5_56b0076a4517 {
            get {
                return ResourceManager.GetString("4a818823-fbd5-45a8-80a5-56b0076a4517", resourceCulture);
            }
        }
        
        internal static string _4a82deb3_723c_48ad_8670_70b89d147019 {
            get {
                return ResourceManager.GetString("4a82deb3-723c-48ad-8670-70b89d147019", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property triggers the lookup, so code that reads it in a loop repeats the
        /// GetString call each time. Store the result in a local if the same text is needed many
        /// times under an unchanged culture.
        /// </summary>
        internal static string _4a8373cf_eaf0_4793_b344_c9f31d2be2e0 {
            get {
                return ResourceManager.GetString("4a8373cf-eaf0-4793-b344-c9f31d2be2e0", resourceCulture);
            }
        }
        
        internal static string _4a98d45c_e8e1_469f_8a27_d56e2b86e99d {
            get {
                return ResourceManager.GetString("4a98d45c-e8e1-469f-8a27-d56e2b86e99d", resourceCulture);
            }
        }
        
        internal static string _4aa01b25_b3e6_42e8_9c51_a5695fceb5d1 {
            get {
                return ResourceManager.GetString("4aa01b25-b3e6-42e8-9c51-a5695fceb5d1", resourceCulture);
            }
        }
        
        internal static string _4aa2de4d_74c5_4cc1_b159_672e8eba96e2 {
            get {
                return ResourceManager.GetString("4aa2de4d-74c5-4cc1-b159-672e8eba96e2", resourceCulture);
            }
        }
        
        internal static string _4aa411fb_4843_4789_aa05_97a33f67b564 {
            get {
                return ResourceManager.GetString("4aa411fb-4843-4789-aa05-97a33f67b564", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup passes resourceCulture explicitly rather than relying on any default. All
        /// properties in this block therefore follow the one culture setting held by the class, not
        /// a per-call choice by the reader.
        /// </summary>
        internal static string _4aa6f003_50a6_47ed_bd4e_f9a9bedfe14f {
            get {
                return ResourceManager.GetString("4aa6f003-50a6-47ed-bd4e-f9a9bedfe14f", resourceCulture);
            }
        }
        
        internal static string _4aaf5ba6_7187_478f_8827_0cc01f686c20 {
            get {
                return ResourceManager.GetString("4aaf5ba6-7187-478f-8827-0cc01f686c20", resourceCulture);
            }
        }
        
        internal static string _4ab28dbc_72c9_4af8_8861_b413690acba4 {
            get {
                return ResourceManager.GetString("4ab28dbc-72c9-4af8-8861-b413690acba4", resourceCulture);
            }
        }
        
        internal static string _4ab2af42_25f2_457e_85bf_c22def7513e0 {
            get {
                return ResourceManager.GetString("4ab2af42-25f2-457e-85bf-c22def7513e0", resourceCulture);
            }
        }
        
        internal static string _4ac6945c_4315_4c62_bc51_48833118a3bc {
            get {
                return ResourceManager.GetString("4ac6945c-4315-4c62-bc51-48833118a3bc", resourceCulture);
            }
        }
        
        /// <summary>
        /// The keys are lowercase hex throughout, and each literal repeats its identifier exactly
        /// apart from the hyphens. Keep new keys in the same lowercase form so that name, literal
        /// and resource entry all read alike.
        /// </summary>
        internal static string _4accf8c0_48be_4a55_9734_c54f97841a36 {
            get {
                return ResourceManager.GetString("4accf8c0-48be-4a55-9734-c54f97841a36", resourceCulture);
            }
        }
        
        /// <summary>
        /// 4acda372 here and 4acda39a in the next entry share the first six hex digits, acda3
        /// included. They differ from the seventh on and again in every later group, so each one
        /// names its own resource.
        /// </summary>
        internal static string _4acda372_a4d5_4cae_b312_4cb256d8757c {
            get {
                return ResourceManager.GetString("4acda372-a4d5-4cae-b312-4cb256d8757c", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry sorts after the one above because 9 comes after 7 at the seventh character of
        /// the key. That position fixes its place even though the later groups of the two keys are
        /// unrelated.
        /// </summary>
        internal static string _4acda39a_357f_42ff_882e_185dfa8267c8 {
            get {
                return ResourceManager.GetString("4acda39a-357f-42ff-882e-185dfa8267c8", resourceCulture);
            }
        }
        
        internal static string _4ad27583_396f_4772_a6c0_79ff774d39fe {
            get {
                return ResourceManager.GetString("4ad27583-396f-4772-a6c0-79ff774d39fe", resourceCulture);
            }
        }
        
        internal static string _4af6a8aa_3678_4466_8b15_30a07ae67084 {
            get {
                return ResourceManager.GetString("4af6a8aa-3678-4466-8b15-30a07ae67084", resourceCulture);
            }
        }
        
        internal static string _4afdb009_b784_4213_84e4_3871784bf672 {
            get {
                return ResourceManager.GetString("4afdb009-b784-4213-84e4-3871784bf672", resourceCulture);
            }
        }
        
        internal static string _4afed098_0bc8_4131_891d_20f053a41dee {
            get {
                return ResourceManager.GetString("4afed098-0bc8-4131-891d-20f053a41dee", resourceCulture);
            }
        }
        
        /// <summary>
        /// At the next entry the prefix moves from 4a to 4b. An entry added for a key starting with
        /// 4aff or 4b00 would go between this property and _4b0796b5_665c_4182_9480_e8b80ba19576 to
        /// keep the order intact.
        /// </summary>
        internal static string _4affb71b_49e3_478e_8f8d_22a50bae9c45 {
            get {
                return ResourceManager.GetString("4affb71b-49e3-478e-8f8d-22a50bae9c45", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming this property to something readable would not change which string is read,
        /// since the literal below still carries the key. Every caller that uses the old name,
        /// though, would stop compiling until it is updated.
        /// </summary>
        internal static string _4b0796b5_665c_4182_9480_e8b80ba19576 {
            get {
                return ResourceManager.GetString("4b0796b5-665c-4182-9480-e8b80ba19576", resourceCulture);
            }
        }
        
        internal static string _4b096270_0e1c_47b7_9994_db8c17d8bf57 {
            get {
                return ResourceManager.GetString("4b096270-0e1c-47b7-9994-db8c17d8bf57", resourceCulture);
            }
        }
        
        internal static string _4b105365_6416_4726_9350_befcaa16e4e7 {
            get {
                return ResourceManager.GetString("4b105365-6416-4726-9350-befcaa16e4e7", resourceCulture);
            }
        }
        
        internal static string _4b11106d_60e8_4787_9685_9c3dec3d2c92 {
            get {
                return ResourceManager.GetString("4b11106d-60e8-4787-9685-9c3dec3d2c92", resourceCulture);
            }
        }
        
        internal static string _4b2b05fe_fb92_412c_a2bb_4f6cb4520589 {
            get {
                return ResourceManager.GetString("4b2b05fe-fb92-412c-a2bb-4f6cb4520589", resourceCulture);
            }
        }
        
        internal static string _4b2ca03a_343b_4319_a23e_b3459be59ed3 {
            get {
                return ResourceManager.GetString("4b2ca03a-343b-4319-a23e-b3459be59ed3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property has the same shape as its neighbours: one get accessor holding one return
        /// of GetString. Any change to how strings are fetched, such as caching, would have to be
        /// made in each getter separately.
        /// </summary>
        internal static string _4b30e732_af91_4c82_8c4e_6a924398bb26 {
            get {
                return ResourceManager.GetString("4b30e732-af91-4c82-8c4e-6a924398bb26", resourceCulture);
            }
        }
        
        internal static string _4b37f44e_78e1_4e0a_8630_528ca2f1810f {
            get {
                return ResourceManager.GetString("4b37f44e-78e1-4e0a-8630-528ca2f1810f", resourceCulture);
            }
        }
        
        internal static string _4b38819a_c0ad_42b5_82f5_e92bd4491d60 {
            get {
                return ResourceManager.GetString("4b38819a-c0ad-42b5-82f5-e92bd4491d60", resourceCulture);
            }
        }
        
        internal static string _4b3a7b93_857b_45e5_92f1_2f7a76321f55 {
            get {
                return ResourceManager.GetString("4b3a7b93-857b-45e5-92f1-2f7a76321f55", resourceCulture);
            }
        }
        
        internal static string _4b3cb81e_62d1_41a5_ac8f_a193ee679c5e {
            get {
                return ResourceManager.GetString("4b3cb81e-62d1-41a5-ac8f-a193ee679c5e", resourceCulture);
            }
        }
        
        internal static string _4b4116af_19b3_413f_8f3b_27b97dbab537 {
            get {
                return ResourceManager.GetString("4b4116af-19b3-413f-8f3b-27b97dbab537", resourceCulture);
            }
        }
        
        internal static string _4b49753a_ceb5_45e4_ba13_ebe54f8239bb {
            get {
                return ResourceManager.GetString("4b49753a-ceb5-45e4-ba13-ebe54f8239bb", resourceCulture);
            }
        }
        
        internal static string _4b4d3de3_9448_41f9_b1cd_d73202acc83d {
            get {
                return ResourceManager.GetString("4b4d3de3-9448-41f9-b1cd-d73202acc83d", resourceCulture);
            }
        }
        
        /// <summary>
        /// Key 4b59f250-1568-4a6a-9947-202222452785 is read with the same resourceCulture as every
        /// other entry. If that member is set, say, to a culture that has no entry for this key,
        /// the text returned is whatever ResourceManager gives for that case.
        /// </summary>
        internal static string _4b59f250_1568_4a6a_9947_202222452785 {
            get {
                return ResourceManager.GetString("4b59f250-1568-4a6a-9947-202222452785", resourceCulture);
            }
        }
        
        internal static string _4b5a35ac_f393_45d0_b52e_3851dd5f8bfd {
            get {
                return ResourceManager.GetString("4b5a35ac-f393-45d0-b52e-3851dd5f8bfd", resourceCulture);
            }
        }
        
        internal static string _4b5b06a7_58c7_42eb_8323_ca084f4b9d53 {
            get {
                return ResourceManager.GetString("4b5b06a7-58c7-42eb-8323-ca084f4b9d53", resourceCulture);
            }
        }
        
        internal static string _4b66338b_6589_42fd_be06_fcf0d34151c6 {
            get {
                return ResourceManager.GetString("4b66338b-6589-42fd-be06-fcf0d34151c6", resourceCulture);
            }
        }
        
        internal static string _4b6d7c50_5b3b_4e2f_9248_daea88aa64cf {
            get {
                return ResourceManager.GetString("4b6d7c50-5b3b-4e2f-9248-daea88aa64cf", resourceCulture);
            }
        }
        
        internal static string _4b6ff0e4_9540_4cca_8235_9a366052815c {
            get {
                return ResourceManager.GetString("4b6ff0e4-9540-4cca-8235-9a366052815c", resourceCulture);
            }
        }
        
        internal static string _4b74ecfb_dbe7_4ee2_a525_1df8fb326797 {
            get {
                return ResourceManager.GetString("4b74ecfb-dbe7-4ee2-a525-1df8fb326797", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry and the next, 4b770152 and 4b77b2d9, share the prefix 4b77. The fifth hex
        /// digit, 0 against b, settles their order.
        /// </summary>
        internal static string _4b770152_cc53_4ee9_8106_d7b9ff531191 {
            get {
                return ResourceManager.GetString("4b770152-cc53-4ee9-8106-d7b9ff531191", resourceCulture);
            }
        }
        
        internal static string _4b77b2d9_bb8f_451f_abc9_6f5c9ab1b40c {
            get {
                return ResourceManager.GetString("4b77b2d9-bb8f-451f-abc9-6f5c9ab1b40c", resourceCulture);
            }
        }
        
        internal static string _4b7802b4_01a0_4491_89a2_68aaf92e3c10 {
            get {
                return ResourceManager.GetString("4b7802b4-01a0-4491-89a2-68aaf92e3c10", resourceCulture);
            }
        }
        
        internal static string _4b7df6b6_519e_47db_8d1e_6ccfbc1f023c {
            get {
                return ResourceManager.GetString("4b7df6b6-519e-47db-8d1e-6ccfbc1f023c", resourceCulture);
            }
        }
        
        internal static string _4b845ed9_bf0a_43ca_9750_d7d8b06225fb {
            get {
                return ResourceManager.GetString("4b845ed9-bf0a-43ca-9750-d7d8b06225fb", resourceCulture);
            }
        }
        
        /// <summary>
        /// 4b845ed9 above and 4b84d9c3 here share the prefix 4b84. The name of each must match its
        /// own literal exactly, or one property would silently read the other resource's string.
        /// </summary>
        internal static string _4b84d9c3_2f72_4cf7_aa95_27deccf34f12 {
            get {
                return ResourceManager.GetString("4b84d9c3-2f72-4cf7-aa95-27deccf34f12", resourceCulture);
            }
        }
        
        internal static string _4b91a726_7374_468d_936a_02ff44092f12 {
            get {
                return ResourceManager.GetString("4b91a726-7374-468d-936a-02ff44092f12", resourceCulture);
            }
        }
        
        internal static string _4b96688d_4e02_45bc_92b4_f153563029b5 {
            get {
                return ResourceManager.GetString("4b96688d-4e02-45bc-92b4-f153563029b5", resourceCulture);
            }
        }
        
        internal static string _4b998f0c_411c_4c3f_8358_0dad45b85197 {
            get {
                return ResourceManager.GetString("4b998f0c-411c-4c3f-8358-0dad45b85197", resourceCulture);
            }
        }
        
        internal static string _4b99ed4a_ed91_4b70_941f_37f6b545682f {
            get {
                return ResourceManager.GetString("4b99ed4a-ed91-4b70-941f-37f6b545682f", resourceCulture);
            }
        }
        
        internal static string _4b9e53e0_b905_4b00_afd7_18ec8b3db103 {
            get {
                return ResourceManager.GetString("4b9e53e0-b905-4b00-afd7-18ec8b3db103", resourceCulture);
            }
        }
        
        internal static string _4b9ea6bb_8c6d_43eb_ac3b_875dc8549bee {
            get {
                return ResourceManager.GetString("4b9ea6bb-8c6d-43eb-ac3b-875dc8549bee", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property does not change any state in the class. It can be called before or
        /// after any other property with no effect on the result those properties return.
        /// </summary>
        internal static string _4ba0a973_f6d6_4cdb_ab78_9c0f2ae19d44 {
            get {
                return ResourceManager.GetString("4ba0a973-f6d6-4cdb-ab78-9c0f2ae19d44", resourceCulture);
            }
        }
        
        internal static string _4bb2eb52_4277_44ff_8cef_18a8053fa673 {
            get {
                return ResourceManager.GetString("4bb2eb52-4277-44ff-8cef-18a8053fa673", resourceCulture);
            }
        }
        
        internal static string _4bb4ed72_e83a_4b46_9a88_d35a8350312b {
            get {
                return ResourceManager.GetString("4bb4ed72-e83a-4b46-9a88-d35a8350312b", resourceCulture);
            }
        }
        
        internal static string _4bbbbc06_5404_46e5_8004_bac19a48b55e {
            get {
                return ResourceManager.GetString("4bbbbc06-5404-46e5-8004-bac19a48b55e", resourceCulture);
            }
        }
        
        internal static string _4bbd595f_11a1_4804_bde6_5e61abe7da43 {
            get {
                return ResourceManager.GetString("4bbd595f-11a1-4804-bde6-5e61abe7da43", resourceCulture);
            }
        }
        
        internal static string _4bc1cae5_0102_4050_8296_ffacab10ffd0 {
            get {
                return ResourceManager.GetString("4bc1cae5-0102-4050-8296-ffacab10ffd0", resourceCulture);
            }
        }
        
        internal static string _4bc2c261_625a_4fdd_b997_fac0b242768a {
            get {
                return ResourceManager.GetString("4bc2c261-625a-4fdd-b997-fac0b242768a", resourceCulture);
            }
        }
        
        internal static string _4bc490ae_5030_4024_8b90_23e451c8272a {
            get {
                return ResourceManager.GetString("4bc490ae-5030-4024-8b90-23e451c8272a", resourceCulture);
            }
        }
        
        internal static string _4bcc2bc8_bc10_4384_a5f4_f1954d053edb {
            get {
                return ResourceManager.GetString("4bcc2bc8-bc10-4384-a5f4-f1954d053edb", resourceCulture);
            }
        }
        
        internal static string _4bd9a60c_b909_418e_ae17_0ea8f30f4193 {
            get {
                return ResourceManager.GetString("4bd9a60c-b909-418e-ae17-0ea8f30f4193", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key and the next, 4bde48bc and 4bde51fc, differ first at the fifth character. Like
        /// the other close pairs, they show why full-key comparison matters when an entry is moved
        /// or renamed.
        /// </summary>
        internal static string _4bde48bc_32f9_4810_b653_5fe403e4474b {
            get {
                return ResourceManager.GetString("4bde48bc-32f9-4810-b653-5fe403e4474b", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here _4bde51fc_f69b_4c4f_bef0_c1005df0c703 maps to the literal
        /// 4bde51fc-f69b-4c4f-bef0-c1005df0c703. The name keeps the digits and letters exactly, and
        /// only the underscores differ from the hyphens of the key.
        /// </summary>
        internal static string _4bde51fc_f69b_4c4f_bef0_c1005df0c703 {
            get {
                return ResourceManager.GetString("4bde51fc-f69b-4c4f-bef0-c1005df0c703", resourceCulture);
            }
        }
        
        internal static string _4bef5324_0155_443a_b12f_0da728121ce9 {
            get {
                return ResourceManager.GetString("4bef5324-0155-443a-b12f-0da728121ce9", resourceCulture);
            }
        }
        
        internal static string _4bf09e76_3545_4c0e_be14_1c38a9d21a48 {
            get {
                return ResourceManager.GetString("4bf09e76-3545-4c0e-be14-1c38a9d21a48", resourceCulture);
            }
        }
        
        internal static string _4bf30eef_033f_4f7b_b293_81b8cbabb98e {
            get {
                return ResourceManager.GetString("4bf30eef-033f-4f7b-b293-81b8cbabb98e", resourceCulture);
            }
        }
        
        internal static string _4bf9fb2a_52b4_4252_b430_d21a893ea28d {
            get {
                return ResourceManager.GetString("4bf9fb2a-52b4-4252-b430-d21a893ea28d", resourceCulture);
            }
        }
        
        internal static string _4bfabeeb_aefd_4e02_9233_9cf13f49db29 {
            get {
                return ResourceManager.GetString("4bfabeeb-aefd-4e02-9233-9cf13f49db29", resourceCulture);
            }
        }
        
        internal static string _4bfbb200_72a2_458b_b46b_8d268b13c541 {
            get {
                return ResourceManager.GetString("4bfbb200-72a2-458b-b46b-8d268b13c541", resourceCulture);
            }
        }
        
        /// <summary>
        /// The prefix moves from 4b to 4c at this entry. The ascending order continues from the
        /// 4bfbb200 key just above.
        /// </summary>
        internal static string _4c0119cc_cd05_40fa_8e39_8fcdfe525be0 {
            get {
                return ResourceManager.GetString("4c0119cc-cd05-40fa-8e39-8fcdfe525be0", resourceCulture);
            }
        }
        
        internal static string _4c100400_15fb_4584_abda_bd08ee43e57b {
            get {
                return ResourceManager.GetString("4c100400-15fb-4584-abda-bd08ee43e57b", resourceCulture);
            }
        }
        
        internal static string _4c10239a_08df_4e8d_bcc0_457f801bd291 {
            get {
                return ResourceManager.GetString("4c10239a-08df-4e8d-bcc0-457f801bd291", resourceCulture);
            }
        }
        
        internal static string _4c15ed4a_e9a1_49d3_85c2_6892812e42fb {
            get {
                return ResourceManager.GetString("4c15ed4a-e9a1-49d3-85c2-6892812e42fb", resourceCulture);
            }
        }
        
        internal static string _4c19b82d_70f7_47a2_bb5c_2fcb2d714f0f {
            get {
                return ResourceManager.GetString("4c19b82d-70f7-47a2-bb5c-2fcb2d714f0f", resourceCulture);
            }
        }
        
        internal static string _4c24f9b9_8ccc_404b_98f2_7b1e5b1db4d2 {
            get {
                return ResourceManager.GetString("4c24f9b9-8ccc-404b-98f2-7b1e5b1db4d2", resourceCulture);
            }
        }
        
        internal static string _4c2eeedd_fb04_4bd2_ba21_0704b3e2ad79 {
            get {
                return ResourceManager.GetString("4c2eeedd-fb04-4bd2-ba21-0704b3e2ad79", resourceCulture);
            }
        }
        
        internal static string _4c2f7c44_853f_4488_9294_734aea571300 {
            get {
                return ResourceManager.GetString("4c2f7c44-853f-4488-9294-734aea571300", resourceCulture);
            }
        }
        
        /// <summary>
        /// The return type is string, so callers get the looked-up text directly. No formatting or
        /// placeholder substitution is applied here; any such step happens wherever the caller uses
        /// the value.
        /// </summary>
        internal static string _4c30f47e_312d_43ce_bf61_8f1b54feb192 {
            get {
                return ResourceManager.GetString("4c30f47e-312d-43ce-bf61-8f1b54feb192", resourceCulture);
            }
        }
        
        internal static string _4c351e99_889d_41a3_9db9_bbd1d0ba2f5d {
            get {
                return ResourceManager.GetString("4c351e99-889d-41a3-9db9-bbd1d0ba2f5d", resourceCulture);
            }
        }
        
        internal static string _4c3608c4_ddc2_4a63_990d_e65db50c8c5a {
            get {
                return ResourceManager.GetString("4c3608c4-ddc2-4a63-990d-e65db50c8c5a", resourceCulture);
            }
        }
        
        internal static string _4c3853e7_76ca_4d7c_abc9_a11a7f6fe52f {
            get {
                return ResourceManager.GetString("4c3853e7-76ca-4d7c-abc9-a11a7f6fe52f", resourceCulture);
            }
        }
        
        internal static string _4c3c3d03_6d10_4ef5_923c_3058781589f6 {
            get {
                return ResourceManager.GetString("4c3c3d03-6d10-4ef5-923c-3058781589f6", resourceCulture);
            }
        }
        
        internal static string _4c437d35_ef40_46b8_9ce9_97404caa1f46 {
            get {
                return ResourceManager.GetString("4c437d35-ef40-46b8-9ce9-97404caa1f46", resourceCulture);
            }
        }
        
        internal static string _4c44571e_c5b1_4a5b_b154_16aa104346eb {
            get {
                return ResourceManager.GetString("4c44571e-c5b1-4a5b-b154-16aa104346eb", resourceCulture);
            }
        }
        
        internal static string _4c4b6aa8_1388_461f_b535_de09ce96881b {
            get {
                return ResourceManager.GetString("4c4b6aa8-1388-461f-b535-de09ce96881b", resourceCulture);
            }
        }
        
        internal static string _4c51e2e0_8521_46c9_83d5_8c9f24dc31e3 {
            get {
                return ResourceManager.GetString("4c51e2e0-8521-46c9-83d5-8c9f24dc31e3", resourceCulture);
            }
        }
        
        /// <summary>
        /// 4c5e6588 and 4c5ed1f9 share the prefix 4c5e, and 6 sorts before d at the fifth
        /// character. That is why this entry comes first.
        /// </summary>
        internal static string _4c5e6588_ab88_410d_a398_feb797082313 {
            get {
                return ResourceManager.GetString("4c5e6588-ab88-410d-a398-feb797082313", resourceCulture);
            }
        }
        
        internal static string _4c5ed1f9_c981_4877_83b1_e959579b2ff6 {
            get {
                return ResourceManager.GetString("4c5ed1f9-c981-4877-83b1-e959579b2ff6", resourceCulture);
            }
        }
        
        internal static string _4c6014a4_155b_45de_83c4_9e967b67d206 {
            get {
                return ResourceManager.GetString("4c6014a4-155b-45de-83c4-9e967b67d206", resourceCulture);
            }
        }
        
        internal static string _4c65b70b_aa0b_4d66_a679_ef27b49506ad {
            get {
                return ResourceManager.GetString("4c65b70b-aa0b-4d66-a679-ef27b49506ad", resourceCulture);
            }
        }
        
        internal static string _4c6e3042_a4af_42e7_b1d7_224c12da95ec {
            get {
                return ResourceManager.GetString("4c6e3042-a4af-42e7-b1d7-224c12da95ec", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry sits between two keys that also begin 4c6e: 4c6e3042 above and 4c6eb9aa
        /// below. Its fifth hex digit 9 falls between their 3 and b, so the three keep ascending
        /// order.
        /// </summary>
        internal static string _4c6e9d0a_99ce_4c90_ba9d_9e68b2cd9703 {
            get {
                return ResourceManager.GetString("4c6e9d0a-99ce-4c90-ba9d-9e68b2cd9703", resourceCulture);
            }
        }
        
        internal static string _4c6eb9aa_c81a_4248_98ba_7a023f8ff1f8 {
            get {
                return ResourceManager.GetString("4c6eb9aa-c81a-4248-98ba-7a023f8ff1f8", resourceCulture);
            }
        }
        
        internal static string _4c711ecf_4225_4f9a_8e93_2db283b75711 {
            get {
                return ResourceManager.GetString("4c711ecf-4225-4f9a-8e93-2db283b75711", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the highest key in the block, 4c7248d9-ccbe-4ca2-9888-8216d83a4448. An entry for
        /// any larger key belongs after this property to keep the order.
        /// </summary>
        internal static string _4c7248d9_ccbe_4ca2_9888_8216d83a4448 {
            get {
                return ResourceManager.GetString("4c7248d9-ccbe-4ca2-9888-8216d83a4448", resourceCulture);
            }
        }
    }
}
