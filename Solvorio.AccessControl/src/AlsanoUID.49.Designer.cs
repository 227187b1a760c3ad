namespace Solvorio.AccessControl {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class AlsanoUID {
        
        internal static string bcf02223_d2b6_48c1_a95a_e3fbe6d72e48 {
            get {
                return ResourceManager.GetString("bcf02223-d2b6-48c1-a95a-e3fbe6d72e48", resourceCulture);
            }
        }
        
        internal static string bcfdb110_11c8_4332_9fb6_492950124d3c {
            get {
                return ResourceManager.GetString("bcfdb110-11c8-4332-9fb6-492950124d3c", resourceCulture);
            }
        }
        
        internal static string bcfe3a05_c2ce_407d_98c7_22757aceaa9c {
            get {
                return ResourceManager.GetString("bcfe3a05-c2ce-407d-98c7-22757aceaa9c", resourceCulture);
            }
        }
        
        internal static string bd045b47_eed4_42c3_8362_0c91074138c1 {
            get {
                return ResourceManager.GetString("bd045b47-eed4-42c3-8362-0c91074138c1", resourceCulture);
            }
        }
        
        internal static string bd05e0ee_63fa_46cd_9371_8ad0d36236a4 {
            get {
                return ResourceManager.GetString("bd05e0ee-63fa-46cd-9371-8ad0d36236a4", resourceCulture);
            }
        }
        
        internal static string bd06ebc0_2653_4021_aef7_955e0acbdad4 {
            get {
                return ResourceManager.GetString("bd06ebc0-2653-4021-aef7-955e0acbdad4", resourceCulture);
            }
        }
        
        internal static string bd07bb43_75a9_4642_b605_74e1ba225430 {
            get {
                return ResourceManager.GetString("bd07bb43-75a9-4642-b605-74e1ba225430", resourceCulture);
            }
        }
        
        internal static string bd137c73_f139_48d6_9fea_a4962e702cdb {
            get {
                return ResourceManager.GetString("bd137c73-f139-48d6-9fea-a4962e702cdb", resourceCulture);
            }
        }
        
        internal static string bd14855c_0b1d_475d_a993_c88d7c4f9aae {
            get {
                return ResourceManager.GetString("bd14855c-0b1d-475d-a993-c88d7c4f9aae", resourceCulture);
            }
        }
        
        internal static string bd1ab258_c9ca_4550_9d77_7027b8b11c02 {
            get {
                return ResourceManager.GetString("bd1ab258-c9ca-4550-9d77-7027b8b11c02", resourceCulture);
            }
        }
        
        internal static string bd1f76c2_7897_41a8_ab45_6101fc1d0610 {
            get {
                return ResourceManager.GetString("bd1f76c2-7897-41a8-ab45-6101fc1d0610", resourceCulture);
            }
        }
        
        internal static string bd262d86_acfc_410a_9f7e_16eb9d8e8599 {
            get {
                return ResourceManager.GetString("bd262d86-acfc-410a-9f7e-16eb9d8e8599", resourceCulture);
            }
        }
        
        internal static string bd289d03_8f8b_48a4_b076_8803015af8c8 {
            get {
                return ResourceManager.GetString("bd289d03-8f8b-48a4-b076-8803015af8c8", resourceCulture);
            }
        }
        
        internal static string bd4d8343_e225_4be1_b310_5827a0e6c8ab {
            get {
                return ResourceManager.GetString("bd4d8343-e225-4be1-b310-5827a0e6c8ab", resourceCulture);
            }
        }
        
        internal static string bd4da3e8_a657_4090_a099_e6a6edc8f26e {
            get {
                return ResourceManager.GetString("bd4da3e8-a657-4090-a099-e6a6edc8f26e", resourceCulture);
            }
        }
        
        internal static string bd544c51_6efa_4b49_826f_005d02d7317b {
            get {
                return ResourceManager.GetString("bd544c51-6efa-4b49-826f-005d02d7317b", resourceCulture);
            }
        }
        
        internal static string bd567db6_3123_49c4_963d_230d6543d573 {
            get {
                return ResourceManager.GetString("bd567db6-3123-49c4-963d-230d6543d573", resourceCulture);
            }
        }
        
        internal static string bd59548c_dea2_43d1_b438_cbe42acb52c7 {
            get {
                return ResourceManager.GetString("bd59548c-dea2-43d1-b438-cbe42acb52c7", resourceCulture);
            }
        }
        
        internal static string bd60aa47_fa73_4268_aa64_5c09cec8c1ad {
            get {
                return ResourceManager.GetString("bd60aa47-fa73-4268-aa64-5c09cec8c1ad", resourceCulture);
            }
        }
        
        internal static string bd6471a8_382b_4d03_bd88_5eec09e9bb8c {
            get {
                return ResourceManager.GetString("bd6471a8-382b-4d03-bd88-5eec09e9bb8c", resourceCulture);
            }
        }
        
        internal static string bd6cb04b_c1d2_403a_88e8_bee4630f4d22 {
            get {
                return ResourceManager.GetString("bd6cb04b-c1d2-403a-88e8-bee4630f4d22", resourceCulture);
            }
        }
        
        internal static string bd714496_c4b9_4cd4_99bb_04e3dfb84b25 {
            get {
                return ResourceManager.GetString("bd714496-c4b9-4cd4-99bb-04e3dfb84b25", resourceCulture);
            }
        }
        
        internal static string bd73cf92_548d_45d3_b04a_c0124ec89de7 {
            get {
                return ResourceManager.GetString("bd73cf92-548d-45d3-b04a-c0124ec89de7", resourceCulture);
            }
        }
        
        internal static string bd8a1c4a_f071_4ad3_ad1c_6aa2d5114d86 {
            get {
                return ResourceManager.GetString("bd8a1c4a-f071-4ad3-ad1c-6aa2d5114d86", resourceCulture);
            }
        }
        
        internal static string bd8d7421_d2cc_4132_8c4b_63547754c6f6 {
            get {
                return ResourceManager.GetString("bd8d7421-d2cc-4132-8c4b-63547754c6f6", resourceCulture);
            }
        }
        
        internal static string bd8f25bc_6d76_4e89_9cdf_c6f03af55194 {
            get {
                return ResourceManager.GetString("bd8f25bc-6d76-4e89-9cdf-c6f03af55194", resourceCulture);
            }
        }
        
        internal static string bd8f37d7_fb2c_46c9_8353_558847b0862c {
            get {
                return ResourceManager.GetString("bd8f37d7-fb2c-46c9-8353-558847b0862c", resourceCulture);
            }
        }
        
        internal static string bd953ac2_57bd_4db3_800e_21a158a9a2f7 {
            get {
                return ResourceManager.GetString("bd953ac2-57bd-4db3-800e-21a158a9a2f7", resourceCulture);
            }
        }
        
        internal static string bd96c45f_3807_430f_a371_1e18a8dbe785 {
            get {
                return ResourceManager.GetString("bd96c45f-3807-430f-a371-1e18a8dbe785", resourceCulture);
            }
        }
        
        internal static string bd9790f6_3458_4cb4_8eed_296fa5415a63 {
            get {
                return ResourceManager.GetString("bd9790f6-3458-4cb4-8eed-296fa5415a63", resourceCulture);
            }
        }
        
        internal static string bda79cba_81e7_4b90_8ac8_5f053ada46c7 {
            get {
                return ResourceManager.GetString("bda79cba-81e7-4b90-8ac8-5f053ada46c7", resourceCulture);
            }
        }
        
        internal static string bdb1c0bb_665a_40f4_84b5_2898d5f57bc4 {
            get {
                return ResourceManager.GetString("bdb1c0bb-665a-40f4-84b5-2898d5f57bc4", resourceCulture);
            }
        }
        
        internal static string bdc1afa7_f439_4b05_b893_d2ce42cd41f7 {
            get {
                return ResourceManager.GetString("bdc1afa7-f439-4b05-b893-d2ce42cd41f7", resourceCulture);
            }
        }
        
        internal static string bdc71e31_1d54_4bc0_837f_f8b395f1139b {
            get {
                return ResourceManager.GetString("bdc71e31-1d54-4bc0-837f-f8b395f1139b", resourceCulture);
            }
        }
        
        internal static string bdd3c1aa_413a_449a_b805_506c1752ba33 {
            get {
                return ResourceManager.GetString("bdd3c1aa-413a-449a-b805-506c1752ba33", resourceCulture);
            }
        }
        
        internal static string bde296df_cf5f_4a54_b670_cb14905172f5 {
            get {
                return ResourceManager.GetString("bde296df-cf5f-4a54-b670-cb14905172f5", resourceCulture);
            }
        }
        
        internal static string bde3db5d_cdb8_49f7_aa5a_8a7fbf0776a9 {
            get {
                return ResourceManager.GetString("bde3db5d-cdb8-49f7-aa5a-8a7fbf0776a9", resourceCulture);
            }
        }
        
        internal static string bde702c5_4679_4296_a8a7_45e6dcd24175 {
            get {
                return ResourceManager.GetString("bde702c5-4679-4296-a8a7-45e6dcd24175", resourceCulture);
            }
        }
        
        internal static string bdeee322_04e4_4263_8c10_3f15b8ceb8ff {
            get {
                return ResourceManager.GetString("bdeee322-04e4-4263-8c10-3f15b8ceb8ff", resourceCulture);
            }
        }
        
        internal static string bdf87450_341b_468d_b247_9029a43f7175 {
            get {
                return ResourceManager.GetString("bdf87450-341b-468d-b247-9029a43f7175", resourceCulture);
            }
        }
        
        internal static string be0638be_b817_46b0_a29c_3d2bf925aeec {
            get {
                return ResourceManager.GetString("be0638be-b817-46b0-a29c-3d2bf925aeec", resourceCulture);
            }
        }
        
        internal static string be0a34b7_6c3c_4888_813b_8091109bb746 {
            get {
                return ResourceManager.GetString("be0a34b7-6c3c-4888-813b-8091109bb746", resourceCulture);
            }
        }
        
        internal static string be1a4247_966b_4fb3_b8bb_cff4ff5c936d {
            get {
                return ResourceManager.GetString("be1a4247-966b-4fb3-b8bb-cff4ff5c936d", resourceCulture);
            }
        }
        
        internal static string be1be7bd_eb91_49dd_9046_3f9ba6fc434d {
            get {
                return ResourceManager.GetString("be1be7bd-eb91-49dd-9046-3f9ba6fc434d", resourceCulture);
            }
        }
        
        internal static string be20ecb2_23c8_47ee_aa0d_e66386857810 {
            get {
                return ResourceManager.GetString("be20ecb2-23c8-47ee-aa0d-e66386857810", resourceCulture);
            }
        }
        
        internal static string be22a5d9_9e2c_4b33_b174_9354f41cfc4f {
            get {
                return ResourceManager.GetString("be22a5d9-9e2c-4b33-b174-9354f41cfc4f", resourceCulture);
            }
        }
        
        internal static string be25e027_a88a_471f_91c8_08412f61ebae {
            get {
                return ResourceManager.GetString("be25e027-a88a-471f-91c8-08412f61ebae", resourceCulture);
            }
        }
        
        internal static string be268b09_aecf_448d_b677_085563493c3a {
            get {
                return ResourceManager.GetString("be268b09-aecf-448d-b677-085563493c3a", resourceCulture);
            }
        }
        
        internal static string be2fe822_86af_46fe_8533_4a1459d0f6e0 {
            get {
                return ResourceManager.GetString("be2fe822-86af-46fe-8533-4a1459d0f6e0", resourceCulture);
            }
        }
        
        internal static string be33c2a7_4fe7_454b_8082_9d51721a7526 {
            get {
                return ResourceManager.GetString("be33c2a7-4fe7-454b-8082-9d51721a7526", resourceCulture);
            }
        }
        
        internal static string be34ab84_ef2f_4c45_99ec_8ba2ac2d2fe6 {
            get {
                return ResourceManager.GetString("be34ab84-ef2f-4c45-99ec-8ba2ac2d2fe6", resourceCulture);
            }
        }
        
        internal static string be43c72a_f1f7_4e2a_afda_f9c096d794c1 {
            get {
                return ResourceManager.GetString("be43c72a-f1f7-4e2a-afda-f9c096d794c1", resourceCulture);
            }
        }
        
        internal static string be4ae439_7b9c_4152_bd29_0251a925658a {
            get {
                return ResourceManager.GetString("be4ae439-7b9c-4152-bd29-0251a925658a", resourceCulture);
            }
        }
        
        internal static string be4e6c85_bb6e_43d9_a4b3_b9eb92775927 {
            get {
                return ResourceManager.GetString("be4e6c85-bb6e-43d9-a4b3-b9eb92775927", resourceCulture);
            }
        }
        
        internal static string be512355_3fd0_41b8_bf8f_e0ad91b771f0 {
            get {
                return ResourceManager.GetString("be512355-3fd0-41b8-bf8f-e0ad91b771f0", resourceCulture);
            }
        }
        
        internal static string be527771_6021_489c_aa9f_4e727cca9128 {
            get {
                return ResourceManager.GetString("be527771-6021-489c-aa9f-4e727cca9128", resourceCulture);
            }
        }
        
        internal static string be5784ce_9e29_4189_9df0_e778a2e1b7ed {
            get {
                return ResourceManager.GetString("be5784ce-9e29-4189-9df0-e778a2e1b7ed", resourceCulture);
            }
        }
        
        internal static string be59d963_fdda_4a8f_8105_5158a43e4132 {
            get {
                return ResourceManager.GetString("be59d963-fdda-4a8f-8105-5158a43e4132", resourceCulture);
            }
        }
        
        internal static string be5b1956_c072_413f_afd9_a1921528178e {
            get {
                return ResourceManager.GetString("be5b1956-c072-413f-afd9-a1921528178e", resourceCulture);
            }
        }
        
        internal static string be63c0fe_d7f0_4fcb_92af_24206291a528 {
            get {
                return ResourceManager.GetString("be63c0fe-d7f0-4fcb-92af-24206291a528", resourceCulture);
            }
        }
        
        internal static string be645c6f_b5e4_4fe8_a07c_4944532fd1fb {
            get {
                return ResourceManager.GetString("be645c6f-b5e4-4fe8-a07c-4944532fd1fb", resourceCulture);
            }
        }
        
        internal static string be6be189_4417_47a8_b945_959ed0be8ac1 {
            get {
                return ResourceManager.GetString("be6be189-4417-47a8-b945-959ed0be8ac1", resourceCulture);
            }
        }
        
        internal static string be6ce491_82fd_42fb_b77d_426432740e7b {
            get {
                return ResourceManager.GetString("be6ce491-82fd-42fb-b77d-426432740e7b", resourceCulture);
            }
        }
        
        internal static string be73fc78_558f_4c56_9ec0_71e7770b401a {
            get {
                return ResourceManager.GetString("be73fc78-558f-4c56-9ec0-71e7770b401a", resourceCulture);
            }
        }
        
        internal static string be7994d2_110f_4f81_bc3f_c95991feac10 {
            get {
                return ResourceManager.GetString("be7994d2-110f-4f81-bc3f-c95991feac10", resourceCulture);
            }
        }
        
        internal static string be7c4d6a_0a64_421d_a00c_769634daafeb {
            get {
                return ResourceManager.GetString("be7c4d6a-0a64-421d-a00c-769634daafeb", resourceCulture);
            }
        }
        
        internal static string be7d20b6_3ac9_4c01_983f_e903c9487467 {
            get {
                return ResourceManager.GetString("be7d20b6-3ac9-4c01-983f-e903c9487467", resourceCulture);
            }
        }
        
        internal static string be80321b_734b_493f_9ef4_3ad0a2973ade {
            get {
                return ResourceManager.GetString("be80321b-734b-493f-9ef4-3ad0a2973ade", resourceCulture);
            }
        }
        
        internal static string be8a5b7a_70d5_45d9_96fa_60d28d633f65 {
            get {
                return ResourceManager.GetString("be8a5b7a-70d5-45d9-96fa-60d28d633f65", resourceCulture);
            }
        }
        
        internal static string be912ae9_0c50_445d_b31d_cb536296982e {
            get {
                return ResourceManager.GetString("be912ae9-0c50-445d-b31d-cb536296982e", resourceCulture);
            }
        }
        
        internal static string be94ed31_9e47_4575_b4e4_6212b0838c15 {
            get {
                return ResourceManager.GetString("be94ed31-9e47-4575-b4e4-6212b0838c15", resourceCulture);
            }
        }
        
        internal static string be958d15_9b1c_4209_8073_35e76520c7c5 {
            get {
                return ResourceManager.GetString("be958d15-9b1c-4209-8073-35e76520c7c5", resourceCulture);
            }
        }
        
        internal static string be95b328_4f7e_40b1_8e06_943b5a386b87 {
            get {
                return ResourceManager.GetString("be95b328-4f7e-40b1-8e06-943b5a386b87", resourceCulture);
            }
        }
        
        internal static string be9cc40a_9ff7_427b_b80a_71132ff53b33 {
            get {
                return ResourceManager.GetString("be9cc40a-9ff7-427b-b80a-71132ff53b33", resourceCulture);
            }
        }
        
        internal static string be9d3664_0e2e_4377_8880_8e8751b32933 {
            get {
                return ResourceManager.GetString("be9d3664-0e2e-4377-8880-8e8751b32933", resourceCulture);
            }
        }
        
        internal static string bea28170_6904_4ddc_b540_e6ee8c014e5c {
            get {
                return ResourceManager.GetString("bea28170-6904-4ddc-b540-e6ee8c014e5c", resourceCulture);
            }
        }
        
        internal static string bea45be4_91dd_4537_a4a8_6a6aa5685c12 {
            get {
                return ResourceManager.GetString("bea45be4-91dd-4537-a4a8-6a6aa5685c12", resourceCulture);
            }
        }
        
        internal static string bea94c34_a1af_463a_91e5_063f4f02528b {
            get {
                return ResourceManager.GetString("bea94c34-a1af-463a-91e5-063f4f02528b", resourceCulture);
            }
        }
        
        internal static string beaf512b_8f1f_4e26_ac88_783bc50ed997 {
            get {
                return ResourceManager.GetString("beaf512b-8f1f-4e26-ac88-783bc50ed997", resourceCulture);
            }
        }
        
        internal static string beb485cb_77a8_4c0e_ab33_c84f59a3d74d {
            get {
                return ResourceManager.GetString("beb485cb-77a8-4c0e-ab33-c84f59a3d74d", resourceCulture);
            }
        }
        
        internal static string beb86b0d_dabb_4952_b472_e207275d5ef4 {
            get {
                return ResourceManager.GetString("beb86b0d-dabb-4952-b472-e207275d5ef4", resourceCulture);
            }
        }
        
        internal static string beb9904d_3034_4fa3_97ed_4cbe46af6318 {
            get {
                return ResourceManager.GetString("beb9904d-3034-4fa3-97ed-4cbe46af6318", resourceCulture);
            }
        }
        
        internal static string bebc955f_c6be_497a_b9a2_cdc5364628bc {
            get {
                return ResourceManager.GetString("bebc955f-c6be-497a-b9a2-cdc5364628bc", resourceCulture);
            }
        }
        
        internal static string bebe00e5_26bb_4d1e_b44f_29e7435d4722 {
            get {
                return ResourceManager.GetString("bebe00e5-26bb-4d1e-b44f-29e7435d4722", resourceCulture);
            }
        }
        
        internal static string bec653cb_6334_468a_845d_d47897568483 {
            get {
                return ResourceManager.GetString("bec653cb-6334-468a-845d-d47897568483", resourceCulture);
            }
        }
        
        internal static string bed077d4_7bee_4b05_b4e4_4f3333d49cf8 {
            get {
                return ResourceManager.GetString("bed077d4-7bee-4b05-b4e4-4f3333d49cf8", resourceCulture);
            }
        }
        
        internal static string bed3b23a_7f17_4f8b_9da7_28b566ed4a70 {
            get {
                return ResourceManager.GetString("bed3b23a-7f17-4f8b-9da7-28b566ed4a70", resourceCulture);
            }
        }
        
        internal static string bee9cffa_01ca_40b6_99e5_252e4518704a {
            get {
                return ResourceManager.GetString("bee9cffa-01ca-40b6-99e5-252e4518704a", resourceCulture);
            }
        }
        
        internal static string bf007353_6941_4d61_b023_4b2dabd68d4b {
            get {
                return ResourceManager.GetString("bf007353-6941-4d61-b023-4b2dabd68d4b", resourceCulture);
            }
        }
        
        internal static string bf037351_6d6e_471c_85d6_417a9244fc04 {
            get {
                return ResourceManager.GetString("bf037351-6d6e-471c-85d6-417a9244fc04", resourceCulture);
            }
        }
        
        internal static string bf0496bd_226f_49da_b768_ee50ce2c576c {
            get {
                return ResourceManager.GetString("bf0496bd-226f-49da-b768-ee50ce2c576c", resourceCulture);
            }
        }
        
        internal static string bf082149_2c29_4256_830b_3c03c6db1362 {
            get {
                return ResourceManager.GetString("bf082149-2c29-4256-830b-3c03c6db1362", resourceCulture);
            }
        }
        
        internal static string bf09f418_ff47_4694_9b5e_adffeb528b75 {
            get {
                return ResourceManager.GetString("bf09f418-ff47-4694-9b5e-adffeb528b75", resourceCulture);
            }
        }
        
        internal static string bf0d8954_878d_4d32_b463_12c96cf9a720 {
            get {
                return ResourceManager.GetString("bf0d8954-878d-4d32-b463-12c96cf9a720", resourceCulture);
            }
        }
        
        internal static string bf22956a_3219_432b_b1ae_4ac32909aaf8 {
            get {
                return ResourceManager.GetString("bf22956a-3219-432b-b1ae-4ac32909aaf8", resourceCulture);
            }
        }
        
        internal static string bf24680b_18dc_4981_a78b_243b8c12b793 {
            get {
                return ResourceManager.GetString("bf24680b-18dc-4981-a78b-243b8c12b793", resourceCulture);
            }
        }
        
        internal static string bf2c106f_a36c_45a8_b0c8_1a493716fd06 {
            get {
                return ResourceManager.GetString("bf2c106f-a36c-45a8-b0c8-1a493716fd06", resourceCulture);
            }
        }
        
        internal static string bf32ec1c_a560_4b77_bb21_7f851e42d5e8 {
            get {
                return ResourceManager.GetString("bf32ec1c-a560-4b77-bb21-7f851e42d5e8", resourceCulture);
            }
        }
        
        internal static string bf381fe3_1ecc_4ae5_8345_c4557170ab47 {
            get {
                return ResourceManager.GetString("bf381fe3-1ecc-4ae5-8345-c4557170ab47", resourceCulture);
            }
        }
        
        internal static string bf3edbad_1102_4ecb_9deb_8024da9ac5a3 {
            get {
                return ResourceManager.GetString("bf3edbad-1102-4ecb-9deb-8024da9ac5a3", resourceCulture);
            }
        }
        
        internal static string bf4cf65d_98b7_46f3_af39_d84b8323643c {
            get {
                return ResourceManager.GetString("bf4cf65d-98b7-46f3-af39-d84b8323643c", resourceCulture);
            }
        }
        
        internal static string bf502273_77e2_4986_afbc_bb6f94a34975 {
            get {
                return ResourceManager.GetString("bf502273-77e2-4986-afbc-bb6f94a34975", resourceCulture);
            }
        }
        
        internal static string bf59ddbe_c8bc_4366_94dd_47421d2bf1ae {
            get {
                return ResourceManager.GetString("bf59ddbe-c8bc-4366-94dd-47421d2bf1ae", resourceCulture);
            }
        }
        
        internal static string bf5ec69a_57ba_4545_8d92_1a1c046af110 {
            get {
                return ResourceManager.GetString("bf5ec69a-57ba-4545-8d92-1a1c046af110", resourceCulture);
            }
        }
        
        internal static string bf608be1_15f0_4442_9fda_8ff1e3e096e3 {
            get {
                return ResourceManager.GetString("bf608be1-15f0-4442-9fda-8ff1e3e096e3", resourceCulture);
            }
        }
        
        internal static string bf61028b_3b7f_46e3_b902_9ce86ec484e0 {
            get {
                return ResourceManager.GetString("bf61028b-3b7f-46e3-b902-9ce86ec484e0", resourceCulture);
            }
        }
        
        internal static string bf636665_61ef_4747_be49_d1a5c18df50b {
            get {
                return ResourceManager.GetString("bf636665-61ef-4747-be49-d1a5c18df50b", resourceCulture);
            }
        }
        
        internal static string bf63f322_2567_4fe5_8537_32de91482c68 {
            get {
                return ResourceManager.GetString("bf63f322-2567-4fe5-8537-32de91482c68", resourceCulture);
            }
        }
        
        internal static string bf6e02e7_c4f9_46f2_9dab_70349589e96c {
            get {
                return ResourceManager.GetString("bf6e02e7-c4f9-46f2-9dab-70349589e96c", resourceCulture);
            }
        }
        
        internal static string bf7902b6_3f37_4420_a7e1_77a562a7d2e3 {
            get {
                return ResourceManager.GetString("bf7902b6-3f37-4420-a7e1-77a562a7d2e3", resourceCulture);
            }
        }
        
        internal static string bf79e408_e46a_4fc6_9eb9_e6cbb99f4e1e {
            get {
                return ResourceManager.GetString("bf79e408-e46a-4fc6-9eb9-e6cbb99f4e1e", resourceCulture);
            }
        }
        
        internal static string bf7b504c_e0e2_42eb_b4f0_53a9cd427ef4 {
            get {
                return ResourceManager.GetString("bf7b504c-e0e2-42eb-b4f0-53a9cd427ef4", resourceCulture);
            }
        }
        
        internal static string bf7f9590_314e_46c8_939b_ae6364d020d6 {
            get {
                return ResourceManager.GetString("bf7f9590-314e-46c8-939b-ae6364d020d6", resourceCulture);
            }
        }
        
        internal static string bf88a8e3_1686_49f5_a19a_be0f340d1828 {
            get {
                return ResourceManager.GetString("bf88a8e3-1686-49f5-a19a-be0f340d1828", resourceCulture);
            }
        }
        
        internal static string bf8c2a7e_ac3c_4176_b6e7_6581ff04cdb6 {
            get {
                return ResourceManager.GetString("bf8c2a7e-ac3c-4176-b6e7-6581ff04cdb6", resourceCulture);
            }
        }
        
        internal static string bf8d7308_02e4_432c_a89f_57adae592a60 {
            get {
                return ResourceManager.GetString("bf8d7308-02e4-432c-a89f-57adae592a60", resourceCulture);
            }
        }
        
        internal static string bf8dda2a_8bbe_4c9a_a953_fdfe9bee1258 {
            get {
                return ResourceManager.GetString("bf8dda2a-8bbe-4c9a-a953-fdfe9bee1258", resourceCulture);
            }
        }
        
        internal static string bf9650ff_96c4_486b_9f72_56460ad9eb42 {
            get {
                return ResourceManager.GetString("bf9650ff-96c4-486b-9f72-56460ad9eb42", resourceCulture);
            }
        }
        
        internal static string bfa06c82_d99a_4cde_a185_f293f1bb4e56 {
            get {
                return ResourceManager.GetString("bfa06c82-d99a-4cde-a185-f293f1bb4e56", resourceCulture);
            }
        }
        
        internal static string bfa0e8d9_c29b_4501_a3ca_205751704bf5 {
            get {
                return ResourceManager.GetString("bfa0e8d9-c29b-4501-a3ca-205751704bf5", resourceCulture);
            }
        }
        
        internal static string bfb0b30e_2214_430b_9b67_a840aa28183a {
            get {
                return ResourceManager.GetString("bfb0b30e-2214-430b-9b67-a840aa28183a", resourceCulture);
            }
        }
        
        internal static string bfb56245_814b_4c40_b47c_b18f44fce543 {
            get {
                return ResourceManager.GetString("bfb56245-814b-4c40-b47c-b18f44fce543", resourceCulture);
            }
        }
        
        internal static string bfbc385f_d52b_4a49_bc15_2a885a8569fa {
            get {
                return ResourceManager.GetString("bfbc385f-d52b-4a49-bc15-2a885a8569fa", resourceCulture);
            }
        }
        
        internal static string bfbf78d1_2169_4d0b_96c4_86cf04d18d19 {
            get {
                return ResourceManager.GetString("bfbf78d1-2169-4d0b-96c4-86cf04d18d19", resourceCulture);
            }
        }
        
        internal static string bfc1881f_a09b_49e5_9c4a_f81119addf0c {
            get {
                return ResourceManager.GetString("bfc1881f-a09b-49e5-9c4a-f81119addf0c", resourceCulture);
            }
        }
        
        internal static string bfc39a52_e024_43a6_ae5e_d89a8fe6c323 {
            get {
                return ResourceManager.GetString("bfc39a52-e024-43a6-ae5e-d89a8fe6c323", resourceCulture);
            }
        }
        
        internal static string bfcb341c_8147_4241_a550_f73bb0da788c {
            get {
                return ResourceManager.GetString("bfcb341c-8147-4241-a550-f73bb0da788c", resourceCulture);
            }
        }
        
        internal static string bfcb6936_3db3_436e_8443_f6f5a90edde9 {
            get {
                return ResourceManager.GetString("bfcb6936-3db3-436e-8443-f6f5a90edde9", resourceCulture);
            }
        }
        
        internal static string bfcd3c0c_3dd1_4343_acb0_d6d6e69314b4 {
            get {
                return ResourceManager.GetString("bfcd3c0c-3dd1-4343-acb0-d6d6e69314b4", resourceCulture);
            }
        }
        
        internal static string bfd207e5_0693_4c6f_b939_5e7c41f666c4 {
            get {
                return ResourceManager.GetString("bfd207e5-0693-4c6f-b939-5e7c41f666c4", resourceCulture);
            }
        }
        
        internal static string bfd92ebc_9269_4321_974e_9454808292ca {
            get {
                return ResourceManager.GetString("bfd92ebc-9269-4321-974e-9454808292ca", resourceCulture);
            }
        }
        
        internal static string bff34a98_af82_4525_ab17_b4804aa1fad0 {
            get {
                return ResourceManager.GetString("bff34a98-af82-4525-ab17-b4804aa1fad0", resourceCulture);
            }
        }
        
        internal static string bff7210e_88b4_4eb9_ba9b_6b7b74190c9b {
            get {
                return ResourceManager.GetString("bff7210e-88b4-4eb9-ba9b-6b7b74190c9b", resourceCulture);
            }
        }
        
        internal static string bff7ea65_bb7b_4078_8cbf_c6eec04fa00b {
            get {
                return ResourceManager.GetString("bff7ea65-bb7b-4078-8cbf-c6eec04fa00b", resourceCulture);
            }
        }
        
        internal static string bff8c895_6c7d_4d84_8936_8a30a1f59ed4 {
            get {
                return ResourceManager.GetString("bff8c895-6c7d-4d84-8936-8a30a1f59ed4", resourceCulture);
            }
        }
        
        internal static string bff961f5_867b_40b1_8e83_ae43f9be234c {
            get {
                return ResourceManager.GetString("bff961f5-867b-40b1-8e83-ae43f9be234c", resourceCulture);
            }
        }
        
        internal static string c0037bec_5c40_462b_8e0b_85e15343c8ee {
            get {
                return ResourceManager.GetString("c0037bec-5c40-462b-8e0b-85e15343c8ee", resourceCulture);
            }
        }
        
        internal static string c004ebf8_bd59_4a0f_a4ee_1b20cc3233ce {
            get {
                return ResourceManager.GetString("c004ebf8-bd59-4a0f-a4ee-1b20cc3233ce", resourceCulture);
            }
        }
        
        internal static string c00a69b3_331d_4593_ae41_09099f754c84 {
            get {
                return ResourceManager.GetString("c00a69b3-331d-4593-ae41-09099f754c84", resourceCulture);
            }
        }
        
        internal static string c0172f71_982d_463b_bcd7_da041e2ed5ca {
            get {
                return ResourceManager.GetString("c0172f71-982d-463b-bcd7-da041e2ed5ca", resourceCulture);
            }
        }
        
        internal static string c0187825_e106_4819_a81e_78dcbf85227c {
            get {
                return ResourceManager.GetString("c0187825-e106-4819-a81e-78dcbf85227c", resourceCulture);
            }
        }
        
        internal static string c01f59db_885f_4ef3_939b_c53f5fc8fcac {
            get {
                return ResourceManager.GetString("c01f59db-885f-4ef3-939b-c53f5fc8fcac", resourceCulture);
            }
        }
        
        internal static string c0215b20_53ff_4f04_99ce_4e1c3dfa42c3 {
            get {
                return ResourceManager.GetString("c0215b20-53ff-4f04-99ce-4e1c3dfa42c3", resourceCulture);
            }
        }
    }
}
