/*
 * Exposes a block of localized text entries as static read-only string properties, each of which
 * hands one fixed key, together with resourceCulture, to the class's ResourceManager and returns
 * the result of that lookup. No value is stored here, so every property read runs a new lookup,
 * and a change to resourceCulture between two reads changes what the later read returns. Each
 * property name is its key with a leading underscore added and every hyphen turned into an
 * underscore. The properties run in ascending ordinal order of their keys, from
 * 4268281f-51c9-49fc-96b8-f9116ebf17ae to 45efd6ea-cefe-4de8-a429-fcab860935b1.
 */
namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        /// <summary>
        /// The name is derived from the key string below. A leading underscore is added because a
        /// C# identifier cannot start with a digit, and the four hyphens become underscores because
        /// a hyphen is not allowed in an identifier. The 36-character key
        /// "4268281f-51c9-49fc-96b8-f9116ebf17ae" therefore becomes the 37-character name
        /// _4268281f_51c9_49fc_96b8_f9116ebf17ae.
        /// </summary>
        internal static string _4268281f_51c9_49fc_96b8_f9116ebf17ae {
            // The getter has no backing field and no cache. Each read calls GetString again, so a
            // caller that reads the same property inside a loop repeats the lookup on every pass.
            // A caller that needs one value held steady across a longer operation should copy it
            // into a local variable once.
            get {
                // Only the string literal decides which resource is returned; the property name
                // plays no part at run time. Renaming the property leaves the lookup unchanged.
                // Editing the literal so that it no longer matches the name still compiles, but
                // the property then silently returns a different entry, or none.
                return ResourceManager.GetString("4268281f-51c9-49fc-96b8-f9116ebf17ae", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys are ordered by comparing characters from the left. "4268281f" and "42699676" first
        /// differ at index 3, where '8' comes before '9', so this entry follows the previous one. A
        /// new key goes wherever that same comparison places it.
        /// </summary>
        internal static string _42699676_3e66_4c4f_99b9_750394353060 {
            get {
                // resourceCulture is read at the moment of each call, not captured once. With a
                // System.Resources.ResourceManager, a null culture means the calling thread's
                // CurrentUICulture is used. Two threads with different UI cultures can then get
                // different text from this same property.
                return ResourceManager.GetString("42699676-3e66-4c4f-99b9-750394353060", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only a get accessor is declared, so code that assigns to this property will not compile.
        /// New text has to be supplied through the resources that ResourceManager reads, not
        /// through this class.
        /// </summary>
        internal static string _4271dede_a54b_428b_80b4_90d8d6c29f1a {
            get {
                // When ResourceManager is a System.Resources.ResourceManager and no resource has
                // this name in any culture it searches, GetString returns null rather than
                // throwing. Code that uses the result directly, for example by calling a string
                // method on it, then fails at that later point rather than here.
                return ResourceManager.GetString("4271dede-a54b-428b-80b4-90d8d6c29f1a", resourceCulture);
            }
        }
        
        internal static string _4275922b_5c3b_473e_9a55_595894f595d7 {
            get {
                // For a System.Resources.ResourceManager with a specific culture such as fr-CA,
                // the lookup tries fr-CA, then its parent fr, then the neutral resources. It
                // returns the first match, so a key that is missing from a satellite set still
                // yields the neutral text.
                return ResourceManager.GetString("4275922b-5c3b-473e-9a55-595894f595d7", resourceCulture);
            }
        }
        
        internal static string _4278c832_6a82_4a28_b666_8eaadf2f0fc9 {
            get {
                // A System.Resources.ResourceManager throws InvalidOperationException from
                // GetString when the named resource exists but is not a string. Entries read
                // through these properties must therefore be stored as string resources.
                return ResourceManager.GetString("4278c832-6a82-4a28-b666-8eaadf2f0fc9", resourceCulture);
            }
        }
        
        internal static string _427c15a5_c355_48d9_9312_07ff30164a46 {
            get {
                // If a System.Resources.ResourceManager finds no usable resource set at all, not
                // even the neutral one, GetString throws MissingManifestResourceException. That
                // exception surfaces from this getter, not from the class's setup.
                return ResourceManager.GetString("427c15a5-c355-48d9-9312-07ff30164a46", resourceCulture);
            }
        }
        
        internal static string _42846ec1_7a05_41aa_8aa1_daa2e2676a06 {
            get {
                // The lookup compares names case-sensitively unless IgnoreCase has been set on the
                // ResourceManager. Every key in this block is written in lowercase hex, so an
                // entry stored under an uppercase spelling would not be found.
                return ResourceManager.GetString("42846ec1-7a05-41aa-8aa1-daa2e2676a06", resourceCulture);
            }
        }
        
        /// <summary>
        /// "428d2303" and "428dd305" first differ at index 4, where '2' comes before 'd'. In
        /// ordinal order digits sort before letters, so this entry comes first.
        /// </summary>
        internal static string _428d2303_b7e7_4a35_87ea_adbbb18a48d4 {
            get {
                return ResourceManager.GetString("428d2303-b7e7-4a35-87ea-adbbb18a48d4", resourceCulture);
            }
        }
        
        internal static string _428dd305_354a_492b_a1f9_48ccb6c25ee0 {
            get {
                return ResourceManager.GetString("428dd305-354a-492b-a1f9-48ccb6c25ee0", resourceCulture);
            }
        }
        
        /// <summary>
        /// internal limits access to the declaring assembly, plus any assembly it names through
        /// InternalsVisibleTo. Code elsewhere cannot read this text through the property.
        /// </summary>
        internal static string _4294af26_fb7f_4c1c_b15a_6997ff6e2be6 {
            get {
                return ResourceManager.GetString("4294af26-fb7f-4c1c-b15a-6997ff6e2be6", resourceCulture);
            }
        }
        
        internal static string _429ae3df_28c1_4a1c_9824_befff11a2984 {
            get {
                return ResourceManager.GetString("429ae3df-28c1-4a1c-9824-befff11a2984", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the property is static, it is read on the type, as
        /// AlsanoUID._429c24a1_19e8_4b8c_9a30_470eaa0e5c14, with no instance. Every reader goes
        /// through the same ResourceManager and resourceCulture.
        /// </summary>
        internal static string _429c24a1_19e8_4b8c_9a30_470eaa0e5c14 {
            get {
                return ResourceManager.GetString("429c24a1-19e8-4b8c-9a30-470eaa0e5c14", resourceCulture);
            }
        }
        
        internal static string _42a28df0_5dc1_416c_a48e_6eb060df3cf2 {
            get {
                return ResourceManager.GetString("42a28df0-5dc1-416c-a48e-6eb060df3cf2", resourceCulture);
            }
        }
        
        internal static string _42a44dc7_d362_4429_826a_4b5193a5a7ab {
            get {
                return ResourceManager.GetString("42a44dc7-d362-4429-826a-4b5193a5a7ab", resourceCulture);
            }
        }
        
        /// <summary>
        /// All partial declarations of AlsanoUID form one class, so a property name must be unique
        /// across all of them. A repeated name is a compile error. A repeated key literal under a
        /// different name compiles without complaint, and both properties then return the same
        /// text.
        /// </summary>
        internal static string _42b3af08_0f8e_4f34_9048_d80de0351479 {
            get {
                return ResourceManager.GetString("42b3af08-0f8e-4f34-9048-d80de0351479", resourceCulture);
            }
        }
        
        internal static string _42bcac33_aa7f_4031_a6dc_dd8ced6156c1 {
            get {
                return ResourceManager.GetString("42bcac33-aa7f-4031-a6dc-dd8ced6156c1", resourceCulture);
            }
        }
        
        internal static string _42bd7235_5442_4081_9f45_1bf65ee7a659 {
            get {
                return ResourceManager.GetString("42bd7235-5442-4081-9f45-1bf65ee7a659", resourceCulture);
            }
        }
        
        internal static string _42c18b9e_b898_4887_b676_5236e028aafc {
            get {
                return ResourceManager.GetString("42c18b9e-b898-4887-b676-5236e028aafc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every key here has the same shape: five hex groups of 8, 4, 4, 4 and 12 characters,
        /// joined by four hyphens. That gives 36 characters, and the matching property name has 37.
        /// </summary>
        internal static string _42c47673_877e_41c8_b5eb_2ca175918be0 {
            get {
                return ResourceManager.GetString("42c47673-877e-41c8-b5eb-2ca175918be0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter passes the text on exactly as stored, with no trimming, formatting or
        /// escaping. If the text holds composite-format placeholders such as {0}, filling them is
        /// left to the caller.
        /// </summary>
        internal static string _42d4042b_d270_4c6f_b9b8_52bf668be012 {
            get {
                return ResourceManager.GetString("42d4042b-d270-4c6f-b9b8-52bf668be012", resourceCulture);
            }
        }
        
        internal static string _42db6e67_488e_4f74_b77a_dce2b0dc3ebe {
            get {
                return ResourceManager.GetString("42db6e67-488e-4f74-b77a-dce2b0dc3ebe", resourceCulture);
            }
        }
        
        internal static string _42e8613b_b576_4520_8491_18fe95b8f8ba {
            get {
                return ResourceManager.GetString("42e8613b-b576-4520-8491-18fe95b8f8ba", resourceCulture);
            }
        }
        
        internal static string _42ee202e_2907_4a97_8422_716cb01b19a1 {
            get {
                return ResourceManager.GetString("42ee202e-2907-4a97-8422-716cb01b19a1", resourceCulture);
            }
        }
        
        internal static string _42f6d633_c9ef_4f75_8258_e61bea0e4953 {
            get {
                return ResourceManager.GetString("42f6d633-c9ef-4f75-8258-e61bea0e4953", resourceCulture);
            }
        }
        
        internal static string _42f72a1d_8a21_471c_a8ac_c3c392042b98 {
            get {
                return ResourceManager.GetString("42f72a1d-8a21-471c-a8ac-c3c392042b98", resourceCulture);
            }
        }
        
        /// <summary>
        /// The step from 42f72a1d to 4311e19b keeps the order, because the two keys first differ at
        /// index 2, where '2' comes before '3'. Later characters do not affect the order once an
        /// earlier one differs.
        /// </summary>
        internal static string _4311e19b_fa4c_44da_bb90_041e92fbe05b {
            get {
                return ResourceManager.GetString("4311e19b-fa4c-44da-bb90-041e92fbe05b", resourceCulture);
            }
        }
        
        internal static string _4316e09a_6310_4ba3_ac5c_6b705f721b49 {
            get {
                return ResourceManager.GetString("4316e09a-6310-4ba3-ac5c-6b705f721b49", resourceCulture);
            }
        }
        
        internal static string _43184bcf_e36d_4317_9c52_ac494350cde1 {
            get {
                return ResourceManager.GetString("43184bcf-e36d-4317-9c52-ac494350cde1", resourceCulture);
            }
        }
        
        internal static string _432ba15f_b5e9_4780_a753_c8da551ad933 {
            get {
                return ResourceManager.GetString("432ba15f-b5e9-4780-a753-c8da551ad933", resourceCulture);
            }
        }
        
        internal static string _43316214_bf75_485f_8cfc_27247a1e513b {
            get {
                return ResourceManager.GetString("43316214-bf75-485f-8cfc-27247a1e513b", resourceCulture);
            }
        }
        
        /// <summary>
        /// "4348bf13" and "434e72d3" first differ at index 3, where '8' comes before 'e'. That is
        /// why this entry sits above the next one.
        /// </summary>
        internal static string _4348bf13_1e4e_42ae_93c2_af91cb177d5a {
            get {
                return ResourceManager.GetString("4348bf13-1e4e-42ae-93c2-af91cb177d5a", resourceCulture);
            }
        }
        
        internal static string _434e72d3_27c4_40d3_bf75_8c3e82ba2ba9 {
            get {
                return ResourceManager.GetString("434e72d3-27c4-40d3-bf75-8c3e82ba2ba9", resourceCulture);
            }
        }
        
        internal static string _43570760_3c9c_4259_895a_3e0472b43bc1 {
            get {
                return ResourceManager.GetString("43570760-3c9c-4259-895a-3e0472b43bc1", resourceCulture);
            }
        }
        
        internal static string _435b1f30_8fb9_414d_959a_84c2c930cfde {
            get {
                return ResourceManager.GetString("435b1f30-8fb9-414d-959a-84c2c930cfde", resourceCulture);
            }
        }
        
        internal static string _435c618b_fba7_4382_9357_59b62b291859 {
            get {
                return ResourceManager.GetString("435c618b-fba7-4382-9357-59b62b291859", resourceCulture);
            }
        }
        
        internal static string _4364f1f3_4ab1_40c4_b4d8_051de46ed62b {
            get {
                return ResourceManager.GetString("4364f1f3-4ab1-40c4-b4d8-051de46ed62b", resourceCulture);
            }
        }
        
        internal static string _4379174c_eeab_4414_9cd2_b24b17709c9a {
            get {
                return ResourceManager.GetString("4379174c-eeab-4414-9cd2-b24b17709c9a", resourceCulture);
            }
        }
        
        internal static string _437dea67_de40_4bb6_9f05_6d1d8c9f6adc {
            get {
                return ResourceManager.GetString("437dea67-de40-4bb6-9f05-6d1d8c9f6adc", resourceCulture);
            }
        }
        
        internal static string _4380b3e2_e1a0_4695_b73c_eb6f1abf7228 {
            get {
                return ResourceManager.GetString("4380b3e2-e1a0-4695-b73c-eb6f1abf7228", resourceCulture);
            }
        }
        
        internal static string _438d2cda_48f6_4e19_8c5c_08ae280dbe26 {
            get {
                return ResourceManager.GetString("438d2cda-48f6-4e19-8c5c-08ae280dbe26", resourceCulture);
            }
        }
        
        internal static string _438d97d5_b723_4e97_a0ad_c7cfc30fc48f {
            get {
                return ResourceManager.GetString("438d97d5-b723-4e97-a0ad-c7cfc30fc48f", resourceCulture);
            }
        }
        
        internal static string _438f2551_5f4f_4b0c_ab1d_08930d7df3b7 {
            get {
                return ResourceManager.GetString("438f2551-5f4f-4b0c-ab1d-08930d7df3b7", resourceCulture);
            }
        }
        
        internal static string _43991857_a6f0_4aa2_82bf_7e7b1a2b20c0 {
            get {
                return ResourceManager.GetString("43991857-a6f0-4aa2-82bf-7e7b1a2b20c0", resourceCulture);
            }
        }
        
        /// <summary>
        /// "43991857" and "43997c4e" share their first four characters and first differ at index 4,
        /// where '1' comes before '7'.
        /// </summary>
        internal static string _43997c4e_8e93_4a2b_933b_c9d3299994d3 {
            get {
                return ResourceManager.GetString("43997c4e-8e93-4a2b-933b-c9d3299994d3", resourceCulture);
            }
        }
        
        internal static string _439eaef0_0296_44e4_a7f5_a8a389ab9261 {
            get {
                return ResourceManager.GetString("439eaef0-0296-44e4-a7f5-a8a389ab9261", resourceCulture);
            }
        }
        
        internal static string _43a0f77e_f4c8_439b_9bcd_c6ba91c6c64c {
            get {
                return ResourceManager.GetString("43a0f77e-f4c8-439b-9bcd-c6ba91c6c64c", resourceCulture);
            }
        }
        
        internal static string _43a907d7_075f_40c5_90d9_c0d5581c4ad4 {
            get {
                return ResourceManager.GetString("43a907d7-075f-40c5-90d9-c0d5581c4ad4", resourceCulture);
            }
        }
        
        internal static string _43b75d27_7b18_4a24_9f63_3fafcba6fb1c {
            get {
                return ResourceManager.GetString("43b75d27-7b18-4a24-9f63-3fafcba6fb1c", resourceCulture);
            }
        }
        
        internal static string _43ba624b_0530_46c0_8673_eae1a5dc6f20 {
            get {
                return ResourceManager.GetString("43ba624b-0530-46c0-8673-eae1a5dc6f20", resourceCulture);
            }
        }
        
        internal static string _43bbdcd7_fb68_4766_8b1c_c3f32363985f {
            get {
                return ResourceManager.GetString("43bbdcd7-fb68-4766-8b1c-c3f32363985f", resourceCulture);
            }
        }
        
        /// <summary>
        /// The same key read under two different resourceCulture values can return two different
        /// strings. A result cached or compared by a caller is only valid for the culture that was
        /// in effect when it was read.
        /// </summary>
        internal static string _43bf17b3_8081_4280_8af1_afd6561a2ecb {
            get {
                return ResourceManager.GetString("43bf17b3-8081-4280-8af1-afd6561a2ecb", resourceCulture);
            }
        }
        
        internal static string _43c0811a_0ea1_4688_b3ec_3b30220cd475 {
            get {
                return ResourceManager.GetString("43c0811a-0ea1-4688-b3ec-3b30220cd475", resourceCulture);
            }
        }
        
        internal static string _43c8336f_b51d_48b6_8bf9_8311004b5e88 {
            get {
                return ResourceManager.GetString("43c8336f-b51d-48b6-8bf9-8311004b5e88", resourceCulture);
            }
        }
        
        internal static string _43c9a20d_4ad9_440e_867e_64dc93f4435e {
            get {
                return ResourceManager.GetString("43c9a20d-4ad9-440e-867e-64dc93f4435e", resourceCulture);
            }
        }
        
        internal static string _43d5b678_adb5_4f7e_a675_588fe51a3227 {
            get {
                return ResourceManager.GetString("43d5b678-adb5-4f7e-a675-588fe51a3227", resourceCulture);
            }
        }
        
        internal static string _43d8dfef_767e_461c_ae16_33ee80e531b2 {
            get {
                return ResourceManager.GetString("43d8dfef-767e-461c-ae16-33ee80e531b2", resourceCulture);
            }
        }
        
        internal static string _43ddf0a5_61e8_41ab_87b5_762246eacc09 {
            get {
                return ResourceManager.GetString("43ddf0a5-61e8-41ab-87b5-762246eacc09", resourceCulture);
            }
        }
        
        internal static string _43e2167d_5198_4ad4_9076_a091c5f9be2c {
            get {
                return ResourceManager.GetString("43e2167d-5198-4ad4-9076-a091c5f9be2c", resourceCulture);
            }
        }
        
        internal static string _43e9a231_d893_417a_8ac2_da8ef9f6e811 {
            get {
                return ResourceManager.GetString("43e9a231-d893-417a-8ac2-da8ef9f6e811", resourceCulture);
            }
        }
        
        internal static string _43f87b6b_e2a3_4e02_bdff_1ac4b30a6372 {
            get {
                return ResourceManager.GetString("43f87b6b-e2a3-4e02-bdff-1ac4b30a6372", resourceCulture);
            }
        }
        
        internal static string _43fc02ec_02ad_49c7_bb48_ca6db5ec7544 {
            get {
                return ResourceManager.GetString("43fc02ec-02ad-49c7-bb48-ca6db5ec7544", resourceCulture);
            }
        }
        
        /// <summary>
        /// The keys move from the 43 range to the 44 range here. "43fc02ec" and "440238e9" first
        /// differ at index 2, where '3' comes before '4'.
        /// </summary>
        internal static string _440238e9_955c_409d_883c_9168f0712c52 {
            get {
                return ResourceManager.GetString("440238e9-955c-409d-883c-9168f0712c52", resourceCulture);
            }
        }
        
        internal static string _4410cb16_c9a6_4f77_bf1d_fda16e948ecd {
            get {
                return ResourceManager.GetString("4410cb16-c9a6-4f77-bf1d-fda16e948ecd", resourceCulture);
            }
        }
        
        internal static string _441ee692_9540_4806_bc3a_b409d55cd55c {
            get {
                return ResourceManager.GetString("441ee692-9540-4806-bc3a-b409d55cd55c", resourceCulture);
            }
        }
        
        /// <summary>
        /// "441ee692" and "441f8632" first differ at index 3, where 'e' comes before 'f'. These two
        /// sit next to each other in the order.
        /// </summary>
        internal static string _441f8632_deba_4da8_845b_2c2d56c0f13f {
            get {
                return ResourceManager.GetString("441f8632-deba-4da8-845b-2c2d56c0f13f", resourceCulture);
            }
        }
        
        internal static string _44273902_2a29_4a5e_b2fc_fd69fd609bc5 {
            get {
                return ResourceManager.GetString("44273902-2a29-4a5e-b2fc-fd69fd609bc5", resourceCulture);
            }
        }
        
        internal static string _4435f3f4_8c3e_41a6_9fc3_5ae5e3879bce {
            get {
                return ResourceManager.GetString("4435f3f4-8c3e-41a6-9fc3-5ae5e3879bce", resourceCulture);
            }
        }
        
        internal static string _44376c3c_efe3_4741_b1a8_bc4ae1db89dc {
            get {
                return ResourceManager.GetString("44376c3c-efe3-4741-b1a8-bc4ae1db89dc", resourceCulture);
            }
        }
        
        internal static string _443cc604_29e5_4291_8d9b_f3fe5aa6d267 {
            get {
                return ResourceManager.GetString("443cc604-29e5-4291-8d9b-f3fe5aa6d267", resourceCulture);
            }
        }
        
        internal static string _4446362e_bef4_418e_a041_a095e1f837af {
            get {
                return ResourceManager.GetString("4446362e-bef4-418e-a041-a095e1f837af", resourceCulture);
            }
        }
        
        internal static string _444c8fe0_23a5_4443_8941_f94cd38b5b43 {
            get {
                return ResourceManager.GetString("444c8fe0-23a5-4443-8941-f94cd38b5b43", resourceCulture);
            }
        }
        
        internal static string _4450258a_3418_4e80_8924_eb67c2f879a3 {
            get {
                return ResourceManager.GetString("4450258a-3418-4e80-8924-eb67c2f879a3", resourceCulture);
            }
        }
        
        internal static string _445e02f7_2974_46a0_83e8_255cf47d74a8 {
            get {
                return ResourceManager.GetString("445e02f7-2974-46a0-83e8-255cf47d74a8", resourceCulture);
            }
        }
        
        internal static string _4461fd17_1f2e_458d_a851_d4903cee237c {
            get {
                return ResourceManager.GetString("4461fd17-1f2e-458d-a851-d4903cee237c", resourceCulture);
            }
        }
        
        internal static string _446b0b1d_8a2b_489f_94bc_cefde580433b {
            get {
                return ResourceManager.GetString("446b0b1d-8a2b-489f-94bc-cefde580433b", resourceCulture);
            }
        }
        
        internal static string _446cbe37_1a00_46c1_a3c6_83f2d8003d50 {
            get {
                return ResourceManager.GetString("446cbe37-1a00-46c1-a3c6-83f2d8003d50", resourceCulture);
            }
        }
        
        internal static string _4470493f_47fa_4cac_812d_66a7db78f28a {
            get {
                return ResourceManager.GetString("4470493f-47fa-4cac-812d-66a7db78f28a", resourceCulture);
            }
        }
        
        internal static string _44732156_6fa3_4c76_b86b_c775cc1054f9 {
            get {
                return ResourceManager.GetString("44732156-6fa3-4c76-b86b-c775cc1054f9", resourceCulture);
            }
        }
        
        internal static string _4474b0b6_987b_41a8_9315_4e0dcf1b32a9 {
            get {
                return ResourceManager.GetString("4474b0b6-987b-41a8-9315-4e0dcf1b32a9", resourceCulture);
            }
        }
        
        internal static string _44797709_2e24_47d3_b98c_21e56e1a0d07 {
            get {
                return ResourceManager.GetString("44797709-2e24-47d3-b98c-21e56e1a0d07", resourceCulture);
            }
        }
        
        internal static string _4479a747_3e42_4389_be0d_928f5471b1f3 {
            get {
                return ResourceManager.GetString("4479a747-3e42-4389-be0d-928f5471b1f3", resourceCulture);
            }
        }
        
        internal static string _447f6435_3255_4a53_bb19_09cf84548ca0 {
            get {
                return ResourceManager.GetString("447f6435-3255-4a53-bb19-09cf84548ca0", resourceCulture);
            }
        }
        
        internal static string _44833d4e_a0b2_4a3a_990d_638782cdfbd1 {
            get {
                return ResourceManager.GetString("44833d4e-a0b2-4a3a-990d-638782cdfbd1", resourceCulture);
            }
        }
        
        /// <summary>
        /// "44833d4e" comes before "448345f6" because they first differ at index 4, where '3' comes
        /// before '4'. The letter at index 5 of the earlier key does not matter.
        /// </summary>
        internal static string _448345f6_0830_4240_8ea8_f613cc3c7a81 {
            get {
                return ResourceManager.GetString("448345f6-0830-4240-8ea8-f613cc3c7a81", resourceCulture);
            }
        }
        
        internal static string _448bb344_e38f_4148_acb2_bf1c4d122efc {
            get {
                return ResourceManager.GetString("448bb344-e38f-4148-acb2-bf1c4d122efc", resourceCulture);
            }
        }
        
        internal static string _44a25fc7_17d9_4946_a19a_0b77cb3b72c0 {
            get {
                return ResourceManager.GetString("44a25fc7-17d9-4946-a19a-0b77cb3b72c0", resourceCulture);
            }
        }
        
        internal static string _44aa2724_3cd3_4cef_bbf6_d14b71c29978 {
            get {
                return ResourceManager.GetString("44aa2724-3cd3-4cef-bbf6-d14b71c29978", resourceCulture);
            }
        }
        
        internal static string _44c6c0a7_397d_43f7_9048_131f6b507b5e {
            get {
                return ResourceManager.GetString("44c6c0a7-397d-43f7-9048-131f6b507b5e", resourceCulture);
            }
        }
        
        internal static string _44dd20ec_f60b_4dfd_9dde_68634bb9aaec {
            get {
                return ResourceManager.GetString("44dd20ec-f60b-4dfd-9dde-68634bb9aaec", resourceCulture);
            }
        }
        
        /// <summary>
        /// "44dd20ec" and "44ddc2b6" first differ at index 4, where the digit '2' comes before the
        /// letter 'c'.
        /// </summary>
        internal static string _44ddc2b6_8f80_4abd_8909_4cd5870eb51c {
            get {
                return ResourceManager.GetString("44ddc2b6-8f80-4abd-8909-4cd5870eb51c", resourceCulture);
            }
        }
        
        internal static string _44e1b868_498a_44b9_8e33_90e534a8fa11 {
            get {
                return ResourceManager.GetString("44e1b868-498a-44b9-8e33-90e534a8fa11", resourceCulture);
            }
        }
        
        internal static string _44e4c6ed_0463_48a2_bf9f_70b6fb4759a7 {
            get {
                return ResourceManager.GetString("44e4c6ed-0463-48a2-bf9f-70b6fb4759a7", resourceCulture);
            }
        }
        
        internal static string _44e5d436_c919_40f1_bb12_2ddf5d667e11 {
            get {
                return ResourceManager.GetString("44e5d436-c919-40f1-bb12-2ddf5d667e11", resourceCulture);
            }
        }
        
        internal static string _44eada89_0d87_4c5b_b4d9_1b2d9bcaed4e {
            get {
                return ResourceManager.GetString("44eada89-0d87-4c5b-b4d9-1b2d9bcaed4e", resourceCulture);
            }
        }
        
        internal static string _44f260d0_d896_4fa3_8039_24bd8f98cd3e {
            get {
                return ResourceManager.GetString("44f260d0-d896-4fa3-8039-24bd8f98cd3e", resourceCulture);
            }
        }
        
        internal static string _44f3f388_c07b_4ef1_83ec_3442f5c693bc {
            get {
                return ResourceManager.GetString("44f3f388-c07b-4ef1-83ec-3442f5c693bc", resourceCulture);
            }
        }
        
        internal static string _44f5c345_a718_47b5_85a3_125607ffcd49 {
            get {
                return ResourceManager.GetString("44f5c345-a718-47b5-85a3-125607ffcd49", resourceCulture);
            }
        }
        
        internal static string _44f986d5_9e31_4cfb_9173_c76fdc1f7840 {
            get {
                return ResourceManager.GetString("44f986d5-9e31-4cfb-9173-c76fdc1f7840", resourceCulture);
            }
        }
        
        internal static string _44fe7094_5bf9_4a47_9e5d_1c4fe165746c {
            get {
                return ResourceManager.GetString("44fe7094-5bf9-4a47-9e5d-1c4fe165746c", resourceCulture);
            }
        }
        
        /// <summary>
        /// The keys move from the 44 range to the 45 range here. "44fe7094" and "4503d333" first
        /// differ at index 2.
        /// </summary>
        internal static string _4503d333_a3ba_4e84_bba8_d365b416d76a {
            get {
                return ResourceManager.GetString("4503d333-a3ba-4e84-bba8-d365b416d76a", resourceCulture);
            }
        }
        
        internal static string _450803b1_a425_4c94_83e4_f362e2252ce6 {
            get {
                return ResourceManager.GetString("450803b1-a425-4c94-83e4-f362e2252ce6", resourceCulture);
            }
        }
        
        internal static string _450b31d1_4ff1_496e_9abf_4442192ae69f {
            get {
                return ResourceManager.GetString("450b31d1-4ff1-496e-9abf-4442192ae69f", resourceCulture);
            }
        }
        
        internal static string _451abc5d_9094_4f35_a84e_1cb371791491 {
            get {
                return ResourceManager.GetString("451abc5d-9094-4f35-a84e-1cb371791491", resourceCulture);
            }
        }
        
        internal static string _45253ea2_2903_4534_93bb_a8cff5542d7a {
            get {
                return ResourceManager.GetString("45253ea2-2903-4534-93bb-a8cff5542d7a", resourceCulture);
            }
        }
        
        internal static string _4526584e_f541_4b1d_be34_68ad7021e969 {
            get {
                return ResourceManager.GetString("4526584e-f541-4b1d-be34-68ad7021e969", resourceCulture);
            }
        }
        
        internal static string _45271e2f_f1e2_4812_908e_a8b119e4a060 {
            get {
                return ResourceManager.GetString("45271e2f-f1e2-4812-908e-a8b119e4a060", resourceCulture);
            }
        }
        
        internal static string _452c37d8_d548_4c0e_a56f_1b0902a55a2c {
            get {
                return ResourceManager.GetString("452c37d8-d548-4c0e-a56f-1b0902a55a2c", resourceCulture);
            }
        }
        
        internal static string _45419a36_f579_4206_98d4_fd1526a27631 {
            get {
                return ResourceManager.GetString("45419a36-f579-4206-98d4-fd1526a27631", resourceCulture);
            }
        }
        
        internal static string _4541f610_a200_44a7_bd24_3234092fd278 {
            get {
                return ResourceManager.GetString("4541f610-a200-44a7-bd24-3234092fd278", resourceCulture);
            }
        }
        
        internal static string _4542b3cc_5c57_4401_897f_178b86911fcd {
            get {
                return ResourceManager.GetString("4542b3cc-5c57-4401-897f-178b86911fcd", resourceCulture);
            }
        }
        
        internal static string _4543405d_cccc_4e79_a37a_28d0b9d8851e {
            get {
                return ResourceManager.GetString("4543405d-cccc-4e79-a37a-28d0b9d8851e", resourceCulture);
            }
        }
        
        internal static string _454372b5_ddaa_44e7_aa29_026431521021 {
            get {
                return ResourceManager.GetString("454372b5-ddaa-44e7-aa29-026431521021", resourceCulture);
            }
        }
        
        internal static string _4547d937_3c79_4e85_8332_79d273fe26f3 {
            get {
                return ResourceManager.GetString("4547d937-3c79-4e85-8332-79d273fe26f3", resourceCulture);
            }
        }
        
        /// <summary>
        /// "4547d937" and "454ae10d" first differ at index 3, where the digit '7' comes before the
        /// letter 'a'. A plain numeric reading of the hex gives the same order.
        /// </summary>
        internal static string _454ae10d_1e65_4b5b_b44c_e47775076978 {
            get {
                return ResourceManager.GetString("454ae10d-1e65-4b5b-b44c-e47775076978", resourceCulture);
            }
        }
        
        internal static string _454afe66_0260_4a57_8c63_a16766525582 {
            get {
                return ResourceManager.GetString("454afe66-0260-4a57-8c63-a16766525582", resourceCulture);
            }
        }
        
        internal static string _455360c4_34f9_4bd1_9032_c95b55ea9397 {
            get {
                return ResourceManager.GetString("455360c4-34f9-4bd1-9032-c95b55ea9397", resourceCulture);
            }
        }
        
        internal static string _455b5c5d_96d9_44ce_b678_6c2f6bda9f95 {
            get {
                return ResourceManager.GetString("455b5c5d-96d9-44ce-b678-6c2f6bda9f95", resourceCulture);
            }
        }
        
        internal static string _456264d2_963b_4a32_afd3_203f6a11c158 {
            get {
                return ResourceManager.GetString("456264d2-963b-4a32-afd3-203f6a11c158", resourceCulture);
            }
        }
        
        internal static string _4564dac6_a926_4999_9926_c0c3b0418464 {
            get {
                return ResourceManager.GetString("4564dac6-a926-4999-9926-c0c3b0418464", resourceCulture);
            }
        }
        
        internal static string _4577405c_f16e_4826_8c82_e47ceb822b5f {
            get {
                return ResourceManager.GetString("4577405c-f16e-4826-8c82-e47ceb822b5f", resourceCulture);
            }
        }
        
        internal static string _45796ea4_d6c2_4a23_a8d9_51b01d334ea3 {
            get {
                return ResourceManager.GetString("45796ea4-d6c2-4a23-a8d9-51b01d334ea3", resourceCulture);
            }
        }
        
        internal static string _457c390e_edb9_4fea_8a70_dcfa0dd366ee {
            get {
                return ResourceManager.GetString("457c390e-edb9-4fea-8a70-dcfa0dd366ee", resourceCulture);
            }
        }
        
        internal static string _45823248_5e42_4e7b_a776_2a04f289eccb {
            get {
                return ResourceManager.GetString("45823248-5e42-4e7b-a776-2a04f289eccb", resourceCulture);
            }
        }
        
        internal static string _4590a97f_df61_4908_b418_872d1a60f605 {
            get {
                return ResourceManager.GetString("4590a97f-df61-4908-b418-872d1a60f605", resourceCulture);
            }
        }
        
        internal static string _45975be7_7f88_4da0_b204_35075e20a201 {
            get {
                return ResourceManager.GetString("45975be7-7f88-4da0-b204-35075e20a201", resourceCulture);
            }
        }
        
        internal static string _45a14e4c_0c25_4868_8c90_c8cf439716a5 {
            get {
                return ResourceManager.GetString("45a14e4c-0c25-4868-8c90-c8cf439716a5", resourceCulture);
            }
        }
        
        internal static string _45a6127d_e546_4532_8072_043cdecf1aa1 {
            get {
                return ResourceManager.GetString("45a6127d-e546-4532-8072-043cdecf1aa1", resourceCulture);
            }
        }
        
        internal static string _45aaf233_6f2d_43c6_9043_446942179bb7 {
            get {
                return ResourceManager.GetString("45aaf233-6f2d-43c6-9043-446942179bb7", resourceCulture);
            }
        }
        
        internal static string _45ab4bd6_24bd_481a_a76a_77cafdf88ef2 {
            get {
                return ResourceManager.GetString("45ab4bd6-24bd-481a-a76a-77cafdf88ef2", resourceCulture);
            }
        }
        
        internal static string _45b223b3_1079_4247_8faf_f044a4dee8b1 {
            get {
                return ResourceManager.GetString("45b223b3-1079-4247-8faf-f044a4dee8b1", resourceCulture);
            }
        }
        
        internal static string _45b51bcf_e45c_4fa5_abde_073a2676a45b {
            get {
                return ResourceManager.GetString("45b51bcf-e45c-4fa5-abde-073a2676a45b", resourceCulture);
            }
        }
        
        internal static string _45b8857b_c1a9_428b_bc33_7c1974d4e580 {
            get {
                return ResourceManager.GetString("45b8857b-c1a9-428b-bc33-7c1974d4e580", resourceCulture);
            }
        }
        
        internal static string _45bf618f_4ece_43d9_999b_36ca4c897219 {
            get {
                return ResourceManager.GetString("45bf618f-4ece-43d9-999b-36ca4c897219", resourceCulture);
            }
        }
        
        internal static string _45c0bc03_c033_43b9_9bcc_8ab53c540d01 {
            get {
                return ResourceManager.GetString("45c0bc03-c033-43b9-9bcc-8ab53c540d01", resourceCulture);
            }
        }
        
        internal static string _45c0d3bd_8f13_45e2_8654_b56665592044 {
            get {
                return ResourceManager.GetString("45c0d3bd-8f13-45e2-8654-b56665592044", resourceCulture);
            }
        }
        
        internal static string _45cf3dd9_1755_4df6_bb86_ade783108591 {
            get {
                return ResourceManager.GetString("45cf3dd9-1755-4df6-bb86-ade783108591", resourceCulture);
            }
        }
        
        /// <summary>
        /// "45cf3dd9" and "45cf4f6a" share "45cf" and first differ at index 4, where '3' comes
        /// before '4'.
        /// </summary>
        internal static string _45cf4f6a_155a_4f78_b7f5_1484e66d470a {
            get {
                return ResourceManager.GetString("45cf4f6a-155a-4f78-b7f5-1484e66d470a", resourceCulture);
            }
        }
        
        internal static string _45d0a7f9_4a00_4ba4_b46b_30cdc3e7309a {
            get {
                return ResourceManager.GetString("45d0a7f9-4a00-4ba4-b46b-30cdc3e7309a", resourceCulture);
            }
        }
        
        /// <summary>
        /// "45d0a7f9", "45d0b5ad" and "45d0f179" all share "45d0" and are ordered by index 4: 'a',
        /// then 'b', then 'f'.
        /// </summary>
        internal static string _45d0b5ad_ba61_4079_b231_6c8d4fe0a618 {
            get {
                return ResourceManager.GetString("45d0b5ad-ba61-4079-b231-6c8d4fe0a618", resourceCulture);
            }
        }
        
        internal static string _45d0f179_4195_4b49_8275_05c84dd9b559 {
            get {
                return ResourceManager.GetString("45d0f179-4195-4b49-8275-05c84dd9b559", resourceCulture);
            }
        }
        
        internal static string _45d8c0cc_51f0_4406_921d_6857ecc11583 {
            get {
                return ResourceManager.GetString("45d8c0cc-51f0-4406-921d-6857ecc11583", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry has the largest key in the block. A new key that compares greater than
        /// "45efd6ea-cefe-4de8-a429-fcab860935b1" belongs after it.
        /// </summary>
        internal static string _45efd6ea_cefe_4de8_a429_fcab860935b1 {
            get {
                return ResourceManager.GetString("45efd6ea-cefe-4de8-a429-fcab860935b1", resourceCulture);
            }
        }
    }
}
