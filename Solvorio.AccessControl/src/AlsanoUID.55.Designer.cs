namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string d1ac0a72_093d_4ce7_bed8_a5464a69ef1c {
            get {
                return ResourceManager.GetString("d1ac0a72-093d-4ce7-bed8-a5464a69ef1c", resourceCulture);
            }
        }
        
        internal static string d1b53989_96ee_4059_8993_c07d33405a96 {
            get {
                return ResourceManager.GetString("d1b53989-96ee-4059-8993-c07d33405a96", resourceCulture);
            }
        }
        
        internal static string d1c21e3a_8341_46a1_8218_67c428ae580d {
            get {
                return ResourceManager.GetString("d1c21e3a-8341-46a1-8218-67c428ae580d", resourceCulture);
            }
        }
        
        internal static string d1c810c1_587c_44d3_806a_e1d401877905 {
            get {
                return ResourceManager.GetString("d1c810c1-587c-44d3-806a-e1d401877905", resourceCulture);
            }
        }
        
        internal static string d1cb5e4b_a252_4be7_aa0a_e87f44f76114 {
            get {
                return ResourceManager.GetString("d1cb5e4b-a252-4be7-aa0a-e87f44f76114", resourceCulture);
            }
        }
        
        internal static string d1cdff2f_1134_4ee6_9a59_a613e04b6358 {
            get {
                return ResourceManager.GetString("d1cdff2f-1134-4ee6-9a59-a613e04b6358", resourceCulture);
            }
        }
        
        internal static string d1d663ca_ad4b_427b_aa32_5599fa0e30d8 {
            get {
                return ResourceManager.GetString("d1d663ca-ad4b-427b-aa32-5599fa0e30d8", resourceCulture);
            }
        }
        
        internal static string d1dc6b68_3adb_416d_a427_b0c47ae61c06 {
            get {
                return ResourceManager.GetString("d1dc6b68-3adb-416d-a427-b0c47ae61c06", resourceCulture);
            }
        }
        
        internal static string d1e36b22_4015_4613_9c81_baeebc1b028a {
            get {
                return ResourceManager.GetString("d1e36b22-4015-4613-9c81-baeebc1b028a", resourceCulture);
            }
        }
        
        internal static string d1e8e206_972c_4db4_ac1f_299e5631175d {
            get {
                return ResourceManager.GetString("d1e8e206-972c-4db4-ac1f-299e5631175d", resourceCulture);
            }
        }
        
        internal static string d1f66a96_4942_49bb_ad4f_300c8f79e67b {
            get {
                return ResourceManager.GetString("d1f66a96-4942-49bb-ad4f-300c8f79e67b", resourceCulture);
            }
        }
        
        internal static string d21bc650_ef6b_43e9_aebf_9ab9490f52e1 {
            get {
                return ResourceManager.GetString("d21bc650-ef6b-43e9-aebf-9ab9490f52e1", resourceCulture);
            }
        }
        
        internal static string d2272f32_a84b_4bd3_ba3e_f1ab0628b91f {
            get {
                return ResourceManager.GetString("d2272f32-a84b-4bd3-ba3e-f1ab0628b91f", resourceCulture);
            }
        }
        
        internal static string d2275ec6_53b5_44a9_a56a_0d7b75102ae5 {
            get {
                return ResourceManager.GetString("d2275ec6-53b5-44a9-a56a-0d7b75102ae5", resourceCulture);
            }
        }
        
        internal static string d232b92a_d8d5_481a_8e4c_d1c9ec4ea354 {
            get {
                return ResourceManager.GetString("d232b92a-d8d5-481a-8e4c-d1c9ec4ea354", resourceCulture);
            }
        }
        
        internal static string d2335665_ad4b_47b2_a3a8_cbaa8b694ff2 {
            get {
                return ResourceManager.GetString("d2335665-ad4b-47b2-a3a8-cbaa8b694ff2", resourceCulture);
            }
        }
        
        internal static string d247f129_4eba_4d8c_b451_6f3db8cf3c9a {
            get {
                return ResourceManager.GetString("d247f129-4eba-4d8c-b451-6f3db8cf3c9a", resourceCulture);
            }
        }
        
        internal static string d24846c1_91b3_4bf3_915e_9abed296d85d {
            get {
                return ResourceManager.GetString("d24846c1-91b3-4bf3-915e-9abed296d85d", resourceCulture);
            }
        }
        
        internal static string d250f9a2_0203_4b0c_8e6c_fa83f7b01a7c {
            get {
                return ResourceManager.GetString("d250f9a2-0203-4b0c-8e6c-fa83f7b01a7c", resourceCulture);
            }
        }
        
        internal static string d25c4a56_d5dd_4e4e_af86_b0068af2f243 {
            get {
                return ResourceManager.GetString("d25c4a56-d5dd-4e4e-af86-b0068af2f243", resourceCulture);
            }
        }
        
        internal static string d25ed306_24f6_45dc_8d6f_5f99ec1deec4 {
            get {
                return ResourceManager.GetString("d25ed306-24f6-45dc-8d6f-5f99ec1deec4", resourceCulture);
            }
        }
        
        internal static string d2617333_ba05_4dc2_9572_45aa8bb7c137 {
            get {
                return ResourceManager.GetString("d2617333-ba05-4dc2-9572-45aa8bb7c137", resourceCulture);
            }
        }
        
        internal static string d264928f_d271_4637_9253_ad10938398f5 {
            get {
                return ResourceManager.GetString("d264928f-d271-4637-9253-ad10938398f5", resourceCulture);
            }
        }
        
        internal static string d2684ef8_66f8_4ebf_863d_bc6d17751ab2 {
            get {
                return ResourceManager.GetString("d2684ef8-66f8-4ebf-863d-bc6d17751ab2", resourceCulture);
            }
        }
        
        internal static string d27c7a98_465b_432e_8d6f_d5153ca329c5 {
            get {
                return ResourceManager.GetString("d27c7a98-465b-432e-8d6f-d5153ca329c5", resourceCulture);
            }
        }
        
        internal static string d27d3b73_03c8_4fb2_89e5_7c3df794ef85 {
            get {
                return ResourceManager.GetString("d27d3b73-03c8-4fb2-89e5-7c3df794ef85", resourceCulture);
            }
        }
        
        internal static string d27d714b_a1a0_47bf_b37b_bacf565bbe2b {
            get {
                return ResourceManager.GetString("d27d714b-a1a0-47bf-b37b-bacf565bbe2b", resourceCulture);
            }
        }
        
        internal static string d28a48db_b613_40b3_965f_fc88d3e710f3 {
            get {
                return ResourceManager.GetString("d28a48db-b613-40b3-965f-fc88d3e710f3", resourceCulture);
            }
        }
        
        internal static string d28bd71f_35f3_4439_a5a8_8a1608d67bec {
            get {
                return ResourceManager.GetString("d28bd71f-35f3-4439-a5a8-8a1608d67bec", resourceCulture);
            }
        }
        
        internal static string d29aaade_b1bb_4268_9b8e_40bedb829ba5 {
            get {
                return ResourceManager.GetString("d29aaade-b1bb-4268-9b8e-40bedb829ba5", resourceCulture);
            }
        }
        
        internal static string d29be341_2170_4610_aa90_08cf521b2416 {
            get {
                return ResourceManager.GetString("d29be341-2170-4610-aa90-08cf521b2416", resourceCulture);
            }
        }
        
        internal static string d29d36ac_5ef6_461f_8fe0_d221d3d5fe0d {
            get {
                return ResourceManager.GetString("d29d36ac-5ef6-461f-8fe0-d221d3d5fe0d", resourceCulture);
            }
        }
        
        internal static string d2a07034_c1c3_42e9_8cf8_2d5ed8bdd7b9 {
            get {
                return ResourceManager.GetString("d2a07034-c1c3-42e9-8cf8-2d5ed8bdd7b9", resourceCulture);
            }
        }
        
        internal static string d2bba7e5_65f4_4c6b_b3fd_56460e254e61 {
            get {
                return ResourceManager.GetString("d2bba7e5-65f4-4c6b-b3fd-56460e254e61", resourceCulture);
            }
        }
        
        internal static string d2c1b241_73fe_4baa_aead_01dc9ddc91aa {
            get {
                return ResourceManager.GetString("d2c1b241-73fe-4baa-aead-01dc9ddc91aa", resourceCulture);
            }
        }
        
        internal static string d2c25169_7f9d_4dab_a226_683ea92ed07d {
            get {
                return ResourceManager.GetString("d2c25169-7f9d-4dab-a226-683ea92ed07d", resourceCulture);
            }
        }
        
        internal static string d2c3f2d0_88a7_4054_90c5_5acc78d18ec3 {
            get {
                return ResourceManager.GetString("d2c3f2d0-88a7-4054-90c5-5acc78d18ec3", resourceCulture);
            }
        }
        
        internal static string d2c7de31_5140_4c94_a70d_30bcc80ac1fb {
            get {
                return ResourceManager.GetString("d2c7de31-5140-4c94-a70d-30bcc80ac1fb", resourceCulture);
            }
        }
        
        internal static string d2c7e9ea_8bba_4402_8491_9e4b32bcaed6 {
            get {
                return ResourceManager.GetString("d2c7e9ea-8bba-4402-8491-9e4b32bcaed6", resourceCulture);
            }
        }
        
        internal static string d2ca82a1_95b2_47e4_87be_974f50a35676 {
            get {
                return ResourceManager.GetString("d2ca82a1-95b2-47e4-87be-974f50a35676", resourceCulture);
            }
        }
        
        internal static string d2cdd837_eb9d_490e_9604_865cd9a80e29 {
            get {
                return ResourceManager.GetString("d2cdd837-eb9d-490e-9604-865cd9a80e29", resourceCulture);
            }
        }
        
        internal static string d2cf7f81_f6ec_4139_becf_9de381d8c10c {
            get {
                return ResourceManager.GetString("d2cf7f81-f6ec-4139-becf-9de381d8c10c", resourceCulture);
            }
        }
        
        internal static string d2d01ba7_5626_4147_a142_8cb41044a031 {
            get {
                return ResourceManager.GetString("d2d01ba7-5626-4147-a142-8cb41044a031", resourceCulture);
            }
        }
        
        internal static string d2d0c07b_ecad_444f_bac6_c61f73627047 {
            get {
                return ResourceManager.GetString("d2d0c07b-ecad-444f-bac6-c61f73627047", resourceCulture);
            }
        }
        
        internal static string d2d4d8d7_5d13_4c9d_816c_6e7325464d7e {
            get {
                return ResourceManager.GetString("d2d4d8d7-5d13-4c9d-816c-6e7325464d7e", resourceCulture);
            }
        }
        
        internal static string d2e40028_e89f_4186_b0da_4e2f3c0440eb {
            get {
                return ResourceManager.GetString("d2e40028-e89f-4186-b0da-4e2f3c0440eb", resourceCulture);
            }
        }
        
        internal static string d2e7f301_c3ac_4614_ada6_0be225131d2c {
            get {
                return ResourceManager.GetString("d2e7f301-c3ac-4614-ada6-0be225131d2c", resourceCulture);
            }
        }
        
        internal static string d2f5a42a_75d6_4a8d_969e_eb80576cea60 {
            get {
                return ResourceManager.GetString("d2f5a42a-75d6-4a8d-969e-eb80576cea60", resourceCulture);
            }
        }
        
        internal static string d3000f96_1396_441f_abf3_549ce501b6ed {
            get {
                return ResourceManager.GetString("d3000f96-1396-441f-abf3-549ce501b6ed", resourceCulture);
            }
        }
        
        internal static string d30e0611_594b_4445_b4da_173bd153cf4d {
            get {
                return ResourceManager.GetString("d30e0611-594b-4445-b4da-173bd153cf4d", resourceCulture);
            }
        }
        
        internal static string d3139ea9_828a_4681_a19e_d34d7712a01b {
            get {
                return ResourceManager.GetString("d3139ea9-828a-4681-a19e-d34d7712a01b", resourceCulture);
            }
        }
        
        internal static string d31d9f40_8f16_4472_8314_76115fffc2a0 {
            get {
                return ResourceManager.GetString("d31d9f40-8f16-4472-8314-76115fffc2a0", resourceCulture);
            }
        }
        
        internal static string d3218b78_7a2f_4a0b_8a39_1765ff19f3bc {
            get {
                return ResourceManager.GetString("d3218b78-7a2f-4a0b-8a39-1765ff19f3bc", resourceCulture);
            }
        }
        
        internal static string d3257d50_c39d_4a3d_a8d1_52255894fa87 {
            get {
                return ResourceManager.GetString("d3257d50-c39d-4a3d-a8d1-52255894fa87", resourceCulture);
            }
        }
        
        internal static string d32b82ff_4628_43d5_90fc_91f016951870 {
            get {
                return ResourceManager.GetString("d32b82ff-4628-43d5-90fc-91f016951870", resourceCulture);
            }
        }
        
        internal static string d32e94f6_3cd3_4a23_a6c8_53b777e7c9b4 {
            get {
                return ResourceManager.GetString("d32e94f6-3cd3-4a23-a6c8-53b777e7c9b4", resourceCulture);
            }
        }
        
        internal static string d332bb09_fce6_430b_adab_eef1989bb9ec {
            get {
                return ResourceManager.GetString("d332bb09-fce6-430b-adab-eef1989bb9ec", resourceCulture);
            }
        }
        
        internal static string d33a33d9_4fd9_4605_abaf_855504edb2c5 {
            get {
                return ResourceManager.GetString("d33a33d9-4fd9-4605-abaf-855504edb2c5", resourceCulture);
            }
        }
        
        internal static string d33f6946_bfa0_48ae_8bc2_041bfd392397 {
            get {
                return ResourceManager.GetString("d33f6946-bfa0-48ae-8bc2-041bfd392397", resourceCulture);
            }
        }
        
        internal static string d3440b4f_774d_44f6_b6a0_2a2f1d7bd97a {
            get {
                return ResourceManager.GetString("d3440b4f-774d-44f6-b6a0-2a2f1d7bd97a", resourceCulture);
            }
        }
        
        internal static string d352db03_3104_4a9a_9fc6_f5cca99b601f {
            get {
                return ResourceManager.GetString("d352db03-3104-4a9a-9fc6-f5cca99b601f", resourceCulture);
            }
        }
        
        internal static string d35351c2_d089_40b8_8fd9_19f158db993a {
            get {
                return ResourceManager.GetString("d35351c2-d089-40b8-8fd9-19f158db993a", resourceCulture);
            }
        }
        
        internal static string d353ff33_a511_4713_8cae_16eb0504f6c0 {
            get {
                return ResourceManager.GetString("d353ff33-a511-4713-8cae-16eb0504f6c0", resourceCulture);
            }
        }
        
        internal static string d356277e_ca1c_4134_afb6_6d46b4d06ea2 {
            get {
                return ResourceManager.GetString("d356277e-ca1c-4134-afb6-6d46b4d06ea2", resourceCulture);
            }
        }
        
        internal static string d357bf64_48b5_4a63_9903_8d7d48b4ba21 {
            get {
                return ResourceManager.GetString("d357bf64-48b5-4a63-9903-8d7d48b4ba21", resourceCulture);
            }
        }
        
        internal static string d35b6a69_f03b_4e21_b767_42b34e0ccbbe {
            get {
                return ResourceManager.GetString("d35b6a69-f03b-4e21-b767-42b34e0ccbbe", resourceCulture);
            }
        }
        
        internal static string d3624dfa_d003_4e9f_bac5_d4b584b13936 {
            get {
                return ResourceManager.GetString("d3624dfa-d003-4e9f-bac5-d4b584b13936", resourceCulture);
            }
        }
        
        internal static string d36a26c9_c9b6_4c82_a4d2_c44fde891af6 {
            get {
                return ResourceManager.GetString("d36a26c9-c9b6-4c82-a4d2-c44fde891af6", resourceCulture);
            }
        }
        
        internal static string d37db134_f69d_4cd0_92ab_1ccc5cad9dc2 {
            get {
                return ResourceManager.GetString("d37db134-f69d-4cd0-92ab-1ccc5cad9dc2", resourceCulture);
            }
        }
        
        internal static string d37e0305_a61f_459e_8561_c2ced9f42f97 {
            get {
                return ResourceManager.GetString("d37e0305-a61f-459e-8561-c2ced9f42f97", resourceCulture);
            }
        }
        
        internal static string d383bebd_4175_4f83_a108_21fb6ed5d3b4 {
            get {
                return ResourceManager.GetString("d383bebd-4175-4f83-a108-21fb6ed5d3b4", resourceCulture);
            }
        }
        
        internal static string d3848703_91ed_46e2_94ec_128fc61bf695 {
            get {
                return ResourceManager.GetString("d3848703-91ed-46e2-94ec-128fc61bf695", resourceCulture);
            }
        }
        
        internal static string d3961f17_0858_4e2c_aae5_8e1b8ef6a7fa {
            get {
                return ResourceManager.GetString("d3961f17-0858-4e2c-aae5-8e1b8ef6a7fa", resourceCulture);
            }
        }
        
        internal static string d3a4b0ab_71a9_45a4_8918_733ca5716db9 {
            get {
                return ResourceManager.GetString("d3a4b0ab-71a9-45a4-8918-733ca5716db9", resourceCulture);
            }
        }
        
        internal static string d3a8eeaa_0425_4c7d_84ff_8eeebb480f49 {
            get {
                return ResourceManager.GetString("d3a8eeaa-0425-4c7d-84ff-8eeebb480f49", resourceCulture);
            }
        }
        
        internal static string d3ae79db_da90_414f_bf6e_127079b9b636 {
            get {
                return ResourceManager.GetString("d3ae79db-da90-414f-bf6e-127079b9b636", resourceCulture);
            }
        }
        
        internal static string d3b07f0b_9cd7_4975_ae7c_f8eef154e010 {
            get {
                return ResourceManager.GetString("d3b07f0b-9cd7-4975-ae7c-f8eef154e010", resourceCulture);
            }
        }
        
        internal static string d3b13dff_beb3_436c_aa86_4b20e958be79 {
            get {
                return ResourceManager.GetString("d3b13dff-beb3-436c-aa86-4b20e958be79", resourceCulture);
            }
        }
        
        internal static string d3b59159_471d_4035_a14b_eac3e5cbed87 {
            get {
                return ResourceManager.GetString("d3b59159-471d-4035-a14b-eac3e5cbed87", resourceCulture);
            }
        }
        
        internal static string d3b84d98_1ff7_4a1e_a8f3_febf8598cfea {
            get {
                return ResourceManager.GetString("d3b84d98-1ff7-4a1e-a8f3-febf8598cfea", resourceCulture);
            }
        }
        
        internal static string d3c91b54_5dde_4d5d_ae1c_d7843983e9f6 {
            get {
                return ResourceManager.GetString("d3c91b54-5dde-4d5d-ae1c-d7843983e9f6", resourceCulture);
            }
        }
        
        internal static string d3d829d4_1b70_4d41_929b_5919807e40fe {
            get {
                return ResourceManager.GetString("d3d829d4-1b70-4d41-929b-5919807e40fe", resourceCulture);
            }
        }
        
        internal static string d3de426d_a08e_4f98_b27a_ee2f64ae01ea {
            get {
                return ResourceManager.GetString("d3de426d-a08e-4f98-b27a-ee2f64ae01ea", resourceCulture);
            }
        }
        
        internal static string d3eed34c_a43b_4f38_ada9_0f748ecad12d {
            get {
                return ResourceManager.GetString("d3eed34c-a43b-4f38-ada9-0f748ecad12d", resourceCulture);
            }
        }
        
        internal static string d3ef8d64_8c2b_4f7b_a32a_7e9362e75512 {
            get {
                return ResourceManager.GetString("d3ef8d64-8c2b-4f7b-a32a-7e9362e75512", resourceCulture);
            }
        }
        
        internal static string d3fc4cfc_4584_4309_a590_bb9abfdd65ce {
            get {
                return ResourceManager.GetString("d3fc4cfc-4584-4309-a590-bb9abfdd65ce", resourceCulture);
            }
        }
        
        internal static string d3fcf35f_6e7f_4779_8397_4c9a6e8d5b4d {
            get {
                return ResourceManager.GetString("d3fcf35f-6e7f-4779-8397-4c9a6e8d5b4d", resourceCulture);
            }
        }
        
        internal static string d3fe71f5_b9c0_43b9_a031_1c94f5833e22 {
            get {
                return ResourceManager.GetString("d3fe71f5-b9c0-43b9-a031-1c94f5833e22", resourceCulture);
            }
        }
        
        internal static string d4004071_d553_4e0a_805c_c15e64f04156 {
            get {
                return ResourceManager.GetString("d4004071-d553-4e0a-805c-c15e64f04156", resourceCulture);
            }
        }
        
        internal static string d40c4bdd_4fec_4034_8b4b_d7edc82ef28c {
            get {
                return ResourceManager.GetString("d40c4bdd-4fec-4034-8b4b-d7edc82ef28c", resourceCulture);
            }
        }
        
        internal static string d4260fe3_bcbf_45ea_b1d2_c3cfc92c73ba {
            get {
                return ResourceManager.GetString("d4260fe3-bcbf-45ea-b1d2-c3cfc92c73ba", resourceCulture);
            }
        }
        
        internal static string d426a6b8_754d_40a1_881a_d9818cc32244 {
            get {
                return ResourceManager.GetString("d426a6b8-754d-40a1-881a-d9818cc32244", resourceCulture);
            }
        }
        
        internal static string d42e5a5d_c947_492e_b5cd_027a6244d42d {
            get {
                return ResourceManager.GetString("d42e5a5d-c947-492e-b5cd-027a6244d42d", resourceCulture);
            }
        }
        
        internal static string d4388199_482d_4b7d_8e66_a323d4a58919 {
            get {
                return ResourceManager.GetString("d4388199-482d-4b7d-8e66-a323d4a58919", resourceCulture);
            }
        }
        
        internal static string d43a81e4_7dca_416c_85f9_77a1169d25df {
            get {
                return ResourceManager.GetString("d43a81e4-7dca-416c-85f9-77a1169d25df", resourceCulture);
            }
        }
        
        internal static string d4431ac1_8140_4f7f_91f0_994ee1f44ed5 {
            get {
                return ResourceManager.GetString("d4431ac1-8140-4f7f-91f0-994ee1f44ed5", resourceCulture);
            }
        }
        
        internal static string d4438799_ffac_44b5_9c7c_97f573ff539a {
            get {
                return ResourceManager.GetString("d4438799-ffac-44b5-9c7c-97f573ff539a", resourceCulture);
            }
        }
        
        internal static string d44b6827_2abe_4e1b_a349_1a11840daa4d {
            get {
                return ResourceManager.GetString("d44b6827-2abe-4e1b-a349-1a11840daa4d", resourceCulture);
            }
        }
        
        internal static string d456784a_8fa7_4795_996c_afab2cf4c169 {
            get {
                return ResourceManager.GetString("d456784a-8fa7-4795-996c-afab2cf4c169", resourceCulture);
            }
        }
        
        internal static string d456b463_3170_435f_8a53_8a86dc833a67 {
            get {
                return ResourceManager.GetString("d456b463-3170-435f-8a53-8a86dc833a67", resourceCulture);
            }
        }
        
        internal static string d458ac29_1f32_41a0_9b6e_a07ddf7ddeb6 {
            get {
                return ResourceManager.GetString("d458ac29-1f32-41a0-9b6e-a07ddf7ddeb6", resourceCulture);
            }
        }
        
        internal static string d45a34bb_4d85_4001_be30_79a0e2732bf0 {
            get {
                return ResourceManager.GetString("d45a34bb-4d85-4001-be30-79a0e2732bf0", resourceCulture);
            }
        }
        
        internal static string d461a7e6_f809_456b_81ea_c62d65d50dfa {
            get {
                return ResourceManager.GetString("d461a7e6-f809-456b-81ea-c62d65d50dfa", resourceCulture);
            }
        }
        
        internal static string d4652703_e8ae_4b09_b559_8908c1ef4d36 {
            get {
                return ResourceManager.GetString("d4652703-e8ae-4b09-b559-8908c1ef4d36", resourceCulture);
            }
        }
        
        internal static string d468e676_fa4b_44b9_9bbf_7e142a15ef22 {
            get {
                return ResourceManager.GetString("d468e676-fa4b-44b9-9bbf-7e142a15ef22", resourceCulture);
            }
        }
        
        internal static string d46b27be_7ac0_4285_9e15_5c3edf986374 {
            get {
                return ResourceManager.GetString("d46b27be-7ac0-4285-9e15-5c3edf986374", resourceCulture);
            }
        }
        
        internal static string d474de69_a24d_46b0_937d_14814588adae {
            get {
                return ResourceManager.GetString("d474de69-a24d-46b0-937d-14814588adae", resourceCulture);
            }
        }
        
        internal static string d4773aad_7cc0_4f96_af42_32d6fdf6536b {
            get {
                return ResourceManager.GetString("d4773aad-7cc0-4f96-af42-32d6fdf6536b", resourceCulture);
            }
        }
        
        internal static string d477f69f_c228_4edd_bd4a_a2649ecfe216 {
            get {
                return ResourceManager.GetString("d477f69f-c228-4edd-bd4a-a2649ecfe216", resourceCulture);
            }
        }
        
        internal static string d47dbc6f_b333_4377_a429_fdbbd89303c8 {
            get {
                return ResourceManager.GetString("d47dbc6f-b333-4377-a429-fdbbd89303c8", resourceCulture);
            }
        }
        
        internal static string d495be2f_2f91_4389_980b_558e08130652 {
            get {
                return ResourceManager.GetString("d495be2f-2f91-4389-980b-558e08130652", resourceCulture);
            }
        }
        
        internal static string d49731b3_6245_4dc2_998e_9a625d5d513e {
            get {
                return ResourceManager.GetString("d49731b3-6245-4dc2-998e-9a625d5d513e", resourceCulture);
            }
        }
        
        internal static string d49bca84_5c4e_42f7_bbf6_5434111ca1c1 {
            get {
                return ResourceManager.GetString("d49bca84-5c4e-42f7-bbf6-5434111ca1c1", resourceCulture);
            }
        }
        
        internal static string d4a7353e_0ecf_422d_a47b_200162b7daae {
            get {
                return ResourceManager.GetString("d4a7353e-0ecf-422d-a47b-200162b7daae", resourceCulture);
            }
        }
        
        internal static string d4a795e0_1ce1_4261_889b_675e6c16ea95 {
            get {
                return ResourceManager.GetString("d4a795e0-1ce1-4261-889b-675e6c16ea95", resourceCulture);
            }
        }
        
        internal static string d4cb9587_54bc_4710_968e_c2d845dbeb4f {
            get {
                return ResourceManager.GetString("d4cb9587-54bc-4710-968e-c2d845dbeb4f", resourceCulture);
            }
        }
        
        internal static string d4d237a6_6430_4655_8845_b4ee1f750d05 {
            get {
                return ResourceManager.GetString("d4d237a6-6430-4655-8845-b4ee1f750d05", resourceCulture);
            }
        }
        
        internal static string d4d246cd_6a6a_486e_97e3_96647d842bb3 {
            get {
                return ResourceManager.GetString("d4d246cd-6a6a-486e-97e3-96647d842bb3", resourceCulture);
            }
        }
        
        internal static string d4d7be03_682d_4f61_b395_4af941d83b6e {
            get {
                return ResourceManager.GetString("d4d7be03-682d-4f61-b395-4af941d83b6e", resourceCulture);
            }
        }
        
        internal static string d4d988c9_ad7d_405f_97eb_e44bbae88ed3 {
            get {
                return ResourceManager.GetString("d4d988c9-ad7d-405f-97eb-e44bbae88ed3", resourceCulture);
            }
        }
        
        internal static string d4dc0ee6_bccd_4bed_a719_163f2334bcf3 {
            get {
                return ResourceManager.GetString("d4dc0ee6-bccd-4bed-a719-163f2334bcf3", resourceCulture);
            }
        }
        
        internal static string d4e48c14_d44a_4967_bb44_b2db0aacc5c4 {
            get {
                return ResourceManager.GetString("d4e48c14-d44a-4967-bb44-b2db0aacc5c4", resourceCulture);
            }
        }
        
        internal static string d4e763a0_d531_401e_80d1_f5be2b7f9c92 {
            get {
                return ResourceManager.GetString("d4e763a0-d531-401e-80d1-f5be2b7f9c92", resourceCulture);
            }
        }
        
        internal static string d4f4336f_58e9_4d5f_8f42_c60734bbda31 {
            get {
                return ResourceManager.GetString("d4f4336f-58e9-4d5f-8f42-c60734bbda31", resourceCulture);
            }
        }
        
        internal static string d4f7566c_470c_4bca_9dd7_72b66c87b76e {
            get {
                return ResourceManager.GetString("d4f7566c-470c-4bca-9dd7-72b66c87b76e", resourceCulture);
            }
        }
        
        internal static string d4f7f1fa_380b_4372_9d9d_ff53d409063d {
            get {
                return ResourceManager.GetString("d4f7f1fa-380b-4372-9d9d-ff53d409063d", resourceCulture);
            }
        }
        
        internal static string d502bdc2_d7a9_432e_b808_c063f4fb7e0b {
            get {
                return ResourceManager.GetString("d502bdc2-d7a9-432e-b808-c063f4fb7e0b", resourceCulture);
            }
        }
        
        internal static string d5081ad2_5a18_4968_adc5_c2725d7e3e17 {
            get {
                return ResourceManager.GetString("d5081ad2-5a18-4968-adc5-c2725d7e3e17", resourceCulture);
            }
        }
        
        internal static string d50be30a_dfae_40bf_85da_86a649b967b5 {
            get {
                return ResourceManager.GetString("d50be30a-dfae-40bf-85da-86a649b967b5", resourceCulture);
            }
        }
        
        internal static string d50ce95b_c3f3_4af1_af31_b36479ebe49e {
            get {
                return ResourceManager.GetString("d50ce95b-c3f3-4af1-af31-b36479ebe49e", resourceCulture);
            }
        }
        
        internal static string d51bddfc_d6cf_465f_86a2_ad694c4d68e1 {
            get {
                return ResourceManager.GetString("d51bddfc-d6cf-465f-86a2-ad694c4d68e1", resourceCulture);
            }
        }
        
        internal static string d52cc7dd_bd37_48d4_b947_ac3d6af4764d {
            get {
                return ResourceManager.GetString("d52cc7dd-bd37-48d4-b947-ac3d6af4764d", resourceCulture);
            }
        }
        
        internal static string d5366613_fe9a_4b1c_a154_1f02d1d0ed6a {
            get {
                return ResourceManager.GetString("d5366613-fe9a-4b1c-a154-1f02d1d0ed6a", resourceCulture);
            }
        }
        
        internal static string d53dbe4e_e66e_4482_8f1a_96c9b9678108 {
            get {
                return ResourceManager.GetString("d53dbe4e-e66e-4482-8f1a-96c9b9678108", resourceCulture);
            }
        }
        
        internal static string d53f62c0_edce_4710_9d94_fe593f1ddfd8 {
            get {
                return ResourceManager.GetString("d53f62c0-edce-4710-9d94-fe593f1ddfd8", resourceCulture);
            }
        }
        
        internal static string d546c156_9ddc_4c2a_a016_f13501a68252 {
            get {
                return ResourceManager.GetString("d546c156-9ddc-4c2a-a016-f13501a68252", resourceCulture);
            }
        }
        
        internal static string d54a78cf_0f75_4f40_a9b7_2411205ba142 {
            get {
                return ResourceManager.GetString("d54a78cf-0f75-4f40-a9b7-2411205ba142", resourceCulture);
            }
        }
        
        internal static string d54fbe09_2b00_4ac5_9961_1199752b95d5 {
            get {
                return ResourceManager.GetString("d54fbe09-2b00-4ac5-9961-1199752b95d5", resourceCulture);
            }
        }
        
        internal static string d5500a0b_5d49_44f3_afc0_6b56db87f3c6 {
            get {
                return ResourceManager.GetString("d5500a0b-5d49-44f3-afc0-6b56db87f3c6", resourceCulture);
            }
        }
        
        internal static string d558b5c4_57a2_4ef4_8171_9d548f4aa77c {
            get {
                return ResourceManager.GetString("d558b5c4-57a2-4ef4-8171-9d548f4aa77c", resourceCulture);
            }
        }
        
        internal static string d55e80dd_f4a9_4924_89ee_b222ef73b5ab {
            get {
                return ResourceManager.GetString("d55e80dd-f4a9-4924-89ee-b222ef73b5ab", resourceCulture);
            }
        }
    }
}
