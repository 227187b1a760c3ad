namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string c31c629e_4051_4647_a476_2e23b5287110 {
            get {
                return ResourceManager.GetString("c31c629e-4051-4647-a476-2e23b5287110", resourceCulture);
            }
        }
        
        internal static string c3241f13_eab5_423c_9824_1fdbc8fff671 {
            get {
                return ResourceManager.GetString("c3241f13-eab5-423c-9824-1fdbc8fff671", resourceCulture);
            }
        }
        
        internal static string c334bb6c_917f_4951_b5d4_54d7755e4a3a {
            get {
                return ResourceManager.GetString("c334bb6c-917f-4951-b5d4-54d7755e4a3a", resourceCulture);
            }
        }
        
        internal static string c33a8be3_b0c5_40db_bd8c_645e41ac30a6 {
            get {
                return ResourceManager.GetString("c33a8be3-b0c5-40db-bd8c-645e41ac30a6", resourceCulture);
            }
        }
        
        internal static string c33cc7fe_5ff0_4b5d_9943_0eb190d8db47 {
            get {
                return ResourceManager.GetString("c33cc7fe-5ff0-4b5d-9943-0eb190d8db47", resourceCulture);
            }
        }
        
        internal static string c34ec96a_efab_4d34_9767_fc6da8831705 {
            get {
                return ResourceManager.GetString("c34ec96a-efab-4d34-9767-fc6da8831705", resourceCulture);
            }
        }
        
        internal static string c35999ae_a3c6_47e9_ad40_1794b599f1e4 {
            get {
                return ResourceManager.GetString("c35999ae-a3c6-47e9-ad40-1794b599f1e4", resourceCulture);
            }
        }
        
        internal static string c35c06b7_eef5_4473_b6fb_a0dd20ee3c0d {
            get {
                return ResourceManager.GetString("c35c06b7-eef5-4473-b6fb-a0dd20ee3c0d", resourceCulture);
            }
        }
        
        internal static string c36cb214_8864_47d0_9602_d7f2b77c5a01 {
            get {
                return ResourceManager.GetString("c36cb214-8864-47d0-9602-d7f2b77c5a01", resourceCulture);
            }
        }
        
        internal static string c3762612_08fc_45aa_a7b8_fe392e9f2ecc {
            get {
                return ResourceManager.GetString("c3762612-08fc-45aa-a7b8-fe392e9f2ecc", resourceCulture);
            }
        }
        
        internal static string c383cb36_8901_4ec0_8c96_00f5f6e6899f {
            get {
                return ResourceManager.GetString("c383cb36-8901-4ec0-8c96-00f5f6e6899f", resourceCulture);
            }
        }
        
        internal static string c3891c68_1352_4dd5_8d4a_6905bc30b260 {
            get {
                return ResourceManager.GetString("c3891c68-1352-4dd5-8d4a-6905bc30b260", resourceCulture);
            }
        }
        
        internal static string c38e005e_ee58_4f32_9926_799572d7b9e6 {
            get {
                return ResourceManager.GetString("c38e005e-ee58-4f32-9926-799572d7b9e6", resourceCulture);
            }
        }
        
        internal static string c38f4d2e_9e6a_4c5f_8285_96d4319795c3 {
            get {
                return ResourceManager.GetString("c38f4d2e-9e6a-4c5f-8285-96d4319795c3", resourceCulture);
            }
        }
        
        internal static string c3a85458_da77_4439_bd2c_8d9633bf6742 {
            get {
                return ResourceManager.GetString("c3a85458-da77-4439-bd2c-8d9633bf6742", resourceCulture);
            }
        }
        
        internal static string c3ad945e_da52_42d9_823e_3067697e27e3 {
            get {
                return ResourceManager.GetString("c3ad945e-da52-42d9-823e-3067697e27e3", resourceCulture);
            }
        }
        
        internal static string c3aed375_d5c4_4aa7_982a_b48d46c1926c {
            get {
                return ResourceManager.GetString("c3aed375-d5c4-4aa7-982a-b48d46c1926c", resourceCulture);
            }
        }
        
        internal static string c3b2a894_cb42_4aac_ae79_a40bbd789e7f {
            get {
                return ResourceManager.GetString("c3b2a894-cb42-4aac-ae79-a40bbd789e7f", resourceCulture);
            }
        }
        
        internal static string c3b5da6a_1309_4cd7_8b85_1a596557c114 {
            get {
                return ResourceManager.GetString("c3b5da6a-1309-4cd7-8b85-1a596557c114", resourceCulture);
            }
        }
        
        internal static string c3b6a73d_abbf_4b1c_aa9e_539d318fc8ff {
            get {
                return ResourceManager.GetString("c3b6a73d-abbf-4b1c-aa9e-539d318fc8ff", resourceCulture);
            }
        }
        
        internal static string c3ba0678_734f_418c_b78f_0a455b16759d {
            get {
                return ResourceManager.GetString("c3ba0678-734f-418c-b78f-0a455b16759d", resourceCulture);
            }
        }
        
        internal static string c3bc40ef_cef2_461c_916e_3ba6f207ef10 {
            get {
                return ResourceManager.GetString("c3bc40ef-cef2-461c-916e-3ba6f207ef10", resourceCulture);
            }
        }
        
        internal static string c3c7986c_5462_4ef1_86af_27a4486ef383 {
            get {
                return ResourceManager.GetString("c3c7986c-5462-4ef1-86af-27a4486ef383", resourceCulture);
            }
        }
        
        internal static string c3c957fb_5924_418a_9dbf_7480bf7d2a06 {
            get {
                return ResourceManager.GetString("c3c957fb-5924-418a-9dbf-7480bf7d2a06", resourceCulture);
            }
        }
        
        internal static string c3d144e4_1df0_4a1f_aef7_7a5a2a90645e {
            get {
                return ResourceManager.GetString("c3d144e4-1df0-4a1f-aef7-7a5a2a90645e", resourceCulture);
            }
        }
        
        internal static string c3dcdc3e_f2e0_4641_be5a_79707d2e585c {
            get {
                return ResourceManager.GetString("c3dcdc3e-f2e0-4641-be5a-79707d2e585c", resourceCulture);
            }
        }
        
        internal static string c3e4d7da_f94b_43cf_b2ed_1847b46bdfef {
            get {
                return ResourceManager.GetString("c3e4d7da-f94b-43cf-b2ed-1847b46bdfef", resourceCulture);
            }
        }
        
        internal static string c3ececc9_5992_4875_b8c8_0e6cd807236d {
            get {
                return ResourceManager.GetString("c3ececc9-5992-4875-b8c8-0e6cd807236d", resourceCulture);
            }
        }
        
        internal static string c3f00ebd_12c5_44c4_aa9b_044b7a29ed1a {
            get {
                return ResourceManager.GetString("c3f00ebd-12c5-44c4-aa9b-044b7a29ed1a", resourceCulture);
            }
        }
        
        internal static string c3f1e7ed_e07d_4c01_9136_8f6a38ce8243 {
            get {
                return ResourceManager.GetString("c3f1e7ed-e07d-4c01-9136-8f6a38ce8243", resourceCulture);
            }
        }
        
        internal static string c3f8e485_f0e3_4f20_932e_8cc056ab11a2 {
            get {
                return ResourceManager.GetString("c3f8e485-f0e3-4f20-932e-8cc056ab11a2", resourceCulture);
            }
        }
        
        internal static string c3f9c3cc_49ac_4548_b9dd_ab1973d803a1 {
            get {
                return ResourceManager.GetString("c3f9c3cc-49ac-4548-b9dd-ab1973d803a1", resourceCulture);
            }
        }
        
        internal static string c4027deb_79d9_4ba8_b9f5_a109c19fd7d0 {
            get {
                return ResourceManager.GetString("c4027deb-79d9-4ba8-b9f5-a109c19fd7d0", resourceCulture);
            }
        }
        
        internal static string c40418e1_ad23_4da3_940f_a56867b21da0 {
            get {
                return ResourceManager.GetString("c40418e1-ad23-4da3-940f-a56867b21da0", resourceCulture);
            }
        }
        
        internal static string c404cf89_0cda_44c9_906e_2d143c56cf84 {
            get {
                return ResourceManager.GetString("c404cf89-0cda-44c9-906e-2d143c56cf84", resourceCulture);
            }
        }
        
        internal static string c4089171_c54b_4411_9a00_b6443cd93157 {
            get {
                return ResourceManager.GetString("c4089171-c54b-4411-9a00-b6443cd93157", resourceCulture);
            }
        }
        
        internal static string c40c9118_a1df_4195_8c43_fdd8d7a87457 {
            get {
                return ResourceManager.GetString("c40c9118-a1df-4195-8c43-fdd8d7a87457", resourceCulture);
            }
        }
        
        internal static string c40f2d93_4a93_40d3_a38b_4fde62db5ebf {
            get {
                return ResourceManager.GetString("c40f2d93-4a93-40d3-a38b-4fde62db5ebf", resourceCulture);
            }
        }
        
        internal static string c41827a5_3660_43da_86ea_6d9b0ff78e3f {
            get {
                return ResourceManager.GetString("c41827a5-3660-43da-86ea-6d9b0ff78e3f", resourceCulture);
            }
        }
        
        internal static string c42024bd_c8ba_4c59_87c1_86204147bef4 {
            get {
                return ResourceManager.GetString("c42024bd-c8ba-4c59-87c1-86204147bef4", resourceCulture);
            }
        }
        
        internal static string c420ff48_a00b_4cf9_b1a0_c65a033cb54e {
            get {
                return ResourceManager.GetString("c420ff48-a00b-4cf9-b1a0-c65a033cb54e", resourceCulture);
            }
        }
        
        internal static string c42233c8_6863_4235_8124_bcaf92aa1047 {
            get {
                return ResourceManager.GetString("c42233c8-6863-4235-8124-bcaf92aa1047", resourceCulture);
            }
        }
        
        internal static string c426d28d_2a63_4714_8384_d47daa18462f {
            get {
                return ResourceManager.GetString("c426d28d-2a63-4714-8384-d47daa18462f", resourceCulture);
            }
        }
        
        internal static string c427d5ec_3e1b_4c1d_9cb5_0de7cdf8eaa3 {
            get {
                return ResourceManager.GetString("c427d5ec-3e1b-4c1d-9cb5-0de7cdf8eaa3", resourceCulture);
            }
        }
        
        internal static string c42b568a_63d0_4dd2_b519_2847af72ae9f {
            get {
                return ResourceManager.GetString("c42b568a-63d0-4dd2-b519-2847af72ae9f", resourceCulture);
            }
        }
        
        internal static string c4311993_8ac1_4a60_89c0_73520b8ce04b {
            get {
                return ResourceManager.GetString("c4311993-8ac1-4a60-89c0-73520b8ce04b", resourceCulture);
            }
        }
        
        internal static string c43f0ca8_1cf0_45f8_99d9_75d995df1243 {
            get {
                return ResourceManager.GetString("c43f0ca8-1cf0-45f8-99d9-75d995df1243", resourceCulture);
            }
        }
        
        internal static string c4407867_edda_42c1_b222_995fcf9bace6 {
            get {
                return ResourceManager.GetString("c4407867-edda-42c1-b222-995fcf9bace6", resourceCulture);
            }
        }
        
        internal static string c446d8d3_a5d6_460d_ab0e_0cb4f4ebea20 {
            get {
                return ResourceManager.GetString("c446d8d3-a5d6-460d-ab0e-0cb4f4ebea20", resourceCulture);
            }
        }
        
        internal static string c448cf48_2ab2_46d6_b708_212efb113969 {
            get {
                return ResourceManager.GetString("c448cf48-2ab2-46d6-b708-212efb113969", resourceCulture);
            }
        }
        
        internal static string c45402bc_c91f_4587_8601_3a92d098c7b1 {
            get {
                return ResourceManager.GetString("c45402bc-c91f-4587-8601-3a92d098c7b1", resourceCulture);
            }
        }
        
        internal static string c45f629d_f451_40d4_a043_54654bcd00b5 {
            get {
                return ResourceManager.GetString("c45f629d-f451-40d4-a043-54654bcd00b5", resourceCulture);
            }
        }
        
        internal static string c45f7c42_967b_482a_bedb_571fc3c8e0af {
            get {
                return ResourceManager.GetString("c45f7c42-967b-482a-bedb-571fc3c8e0af", resourceCulture);
            }
        }
        
        internal static string c460805a_9665_4b6d_b3c7_333196e28217 {
            get {
                return ResourceManager.GetString("c460805a-9665-4b6d-b3c7-333196e28217", resourceCulture);
            }
        }
        
        internal static string c46ad768_13eb_4b19_be32_fb60acddb0f2 {
            get {
                return ResourceManager.GetString("c46ad768-13eb-4b19-be32-fb60acddb0f2", resourceCulture);
            }
        }
        
        internal static string c484a70d_f0d1_4f45_bf8f_167c4615a5a7 {
            get {
                return ResourceManager.GetString("c484a70d-f0d1-4f45-bf8f-167c4615a5a7", resourceCulture);
            }
        }
        
        internal static string c48e0bd7_f3b6_46f4_b21f_349e6a008e5a {
            get {
                return ResourceManager.GetString("c48e0bd7-f3b6-46f4-b21f-349e6a008e5a", resourceCulture);
            }
        }
        
        internal static string c4947b26_ac05_40c5_aaf2_0b022f859c0f {
            get {
                return ResourceManager.GetString("c4947b26-ac05-40c5-aaf2-0b022f859c0f", resourceCulture);
            }
        }
        
        internal static string c4982e01_ca82_4df9_a5a4_4c835bc3aeb9 {
            get {
                return ResourceManager.GetString("c4982e01-ca82-4df9-a5a4-4c835bc3aeb9", resourceCulture);
            }
        }
        
        internal static string c49a273b_6436_46c9_8024_139bfac10f74 {
            get {
                return ResourceManager.GetString("c49a273b-6436-46c9-8024-139bfac10f74", resourceCulture);
            }
        }
        
        internal static string c49bf316_85a0_4648_b0be_0784a9cd35d0 {
            get {
                return ResourceManager.GetString("c49bf316-85a0-4648-b0be-0784a9cd35d0", resourceCulture);
            }
        }
        
        internal static string c49c154a_9b3d_45ea_8f99_2115c8122f4a {
            get {
                return ResourceManager.GetString("c49c154a-9b3d-45ea-8f99-2115c8122f4a", resourceCulture);
            }
        }
        
        internal static string c49d02a8_02d4_4025_a973_32e9e802fd4c {
            get {
                return ResourceManager.GetString("c49d02a8-02d4-4025-a973-32e9e802fd4c", resourceCulture);
            }
        }
        
        internal static string c49d6909_6f08_4dd6_a4c7_d0be6d156c1e {
            get {
                return ResourceManager.GetString("c49d6909-6f08-4dd6-a4c7-d0be6d156c1e", resourceCulture);
            }
        }
        
        internal static string c49e6d16_1e4d_44fa_abd5_3c176e9877fd {
            get {
                return ResourceManager.GetString("c49e6d16-1e4d-44fa-abd5-3c176e9877fd", resourceCulture);
            }
        }
        
        internal static string c4a19dbc_99ba_42fd_b584_0829b65176f1 {
            get {
                return ResourceManager.GetString("c4a19dbc-99ba-42fd-b584-0829b65176f1", resourceCulture);
            }
        }
        
        internal static string c4a24d8a_dc52_4876_9a15_791a936a9469 {
            get {
                return ResourceManager.GetString("c4a24d8a-dc52-4876-9a15-791a936a9469", resourceCulture);
            }
        }
        
        internal static string c4a5760a_7d1d_47ed_aa42_e5a99556b213 {
            get {
                return ResourceManager.GetString("c4a5760a-7d1d-47ed-aa42-e5a99556b213", resourceCulture);
            }
        }
        
        internal static string c4a93ff9_2803_4243_9a0d_8e46a994798e {
            get {
                return ResourceManager.GetString("c4a93ff9-2803-4243-9a0d-8e46a994798e", resourceCulture);
            }
        }
        
        internal static string c4aa8acf_9c13_48f2_bd14_9e9c876b502d {
            get {
                return ResourceManager.GetString("c4aa8acf-9c13-48f2-bd14-9e9c876b502d", resourceCulture);
            }
        }
        
        internal static string c4b0840c_d9e9_4a65_ad82_2cf61051034e {
            get {
                return ResourceManager.GetString("c4b0840c-d9e9-4a65-ad82-2cf61051034e", resourceCulture);
            }
        }
        
        internal static string c4bbed81_b56b_4a36_82eb_95b7cc0433d9 {
            get {
                return ResourceManager.GetString("c4bbed81-b56b-4a36-82eb-95b7cc0433d9", resourceCulture);
            }
        }
        
        internal static string c4c0f1c3_8efc_4fdc_b673_b244afcec912 {
            get {
                return ResourceManager.GetString("c4c0f1c3-8efc-4fdc-b673-b244afcec912", resourceCulture);
            }
        }
        
        internal static string c4c4231e_9850_4a96_a531_b3040d223837 {
            get {
                return ResourceManager.GetString("c4c4231e-9850-4a96-a531-b3040d223837", resourceCulture);
            }
        }
        
        internal static string c4c64f44_ced7_42e8_a028_4982bc36d00e {
            get {
                return ResourceManager.GetString("c4c64f44-ced7-42e8-a028-4982bc36d00e", resourceCulture);
            }
        }
        
        internal static string c4ca7377_62ca_4cb8_8c67_63724f83208a {
            get {
                return ResourceManager.GetString("c4ca7377-62ca-4cb8-8c67-63724f83208a", resourceCulture);
            }
        }
        
        internal static string c4cd633f_e92b_4a34_a7f4_3d7e163ac33a {
            get {
                return ResourceManager.GetString("c4cd633f-e92b-4a34-a7f4-3d7e163ac33a", resourceCulture);
            }
        }
        
        internal static string c4db66a5_62e3_4098_98be_de3e56b9771a {
            get {
                return ResourceManager.GetString("c4db66a5-62e3-4098-98be-de3e56b9771a", resourceCulture);
            }
        }
        
        internal static string c4e29415_c498_45bf_8ed0_b8426cd9bf77 {
            get {
                return ResourceManager.GetString("c4e29415-c498-45bf-8ed0-b8426cd9bf77", resourceCulture);
            }
        }
        
        internal static string c4e6e203_71e9_4335_974f_688e687fe5f5 {
            get {
                return ResourceManager.GetString("c4e6e203-71e9-4335-974f-688e687fe5f5", resourceCulture);
            }
        }
        
        internal static string c4e77d3f_8146_4d35_aef6_bcffbeb6e36b {
            get {
                return ResourceManager.GetString("c4e77d3f-8146-4d35-aef6-bcffbeb6e36b", resourceCulture);
            }
        }
        
        internal static string c4ef3d14_dbf4_4ea0_8dfd_aa83b908e122 {
            get {
                return ResourceManager.GetString("c4ef3d14-dbf4-4ea0-8dfd-aa83b908e122", resourceCulture);
            }
        }
        
        internal static string c4f2af98_1b23_4675_aa6c_2810ea285fcb {
            get {
                return ResourceManager.GetString("c4f2af98-1b23-4675-aa6c-2810ea285fcb", resourceCulture);
            }
        }
        
        internal static string c4f38339_7958_4ca2_839c_30021cc55208 {
            get {
                return ResourceManager.GetString("c4f38339-7958-4ca2-839c-30021cc55208", resourceCulture);
            }
        }
        
        internal static string c4f7c2ff_0cb5_48dc_b063_2717fe628c33 {
            get {
                return ResourceManager.GetString("c4f7c2ff-0cb5-48dc-b063-2717fe628c33", resourceCulture);
            }
        }
        
        internal static string c4f8aa81_1153_4133_b7eb_de0a15ec9d4b {
            get {
                return ResourceManager.GetString("c4f8aa81-1153-4133-b7eb-de0a15ec9d4b", resourceCulture);
            }
        }
        
        internal static string c4f8ee11_cbb0_44e1_8b21_6cdcf6523a2f {
            get {
                return ResourceManager.GetString("c4f8ee11-cbb0-44e1-8b21-6cdcf6523a2f", resourceCulture);
            }
        }
        
        internal static string c4fb2f11_5b16_4bbb_977b_d632484e84ef {
            get {
                return ResourceManager.GetString("c4fb2f11-5b16-4bbb-977b-d632484e84ef", resourceCulture);
            }
        }
        
        internal static string c4fd050b_3de1_42f6_b7eb_9e09fad77549 {
            get {
                return ResourceManager.GetString("c4fd050b-3de1-42f6-b7eb-9e09fad77549", resourceCulture);
            }
        }
        
        internal static string c5016a0d_84f0_430c_9de1_3966bc10f063 {
            get {
                return ResourceManager.GetString("c5016a0d-84f0-430c-9de1-3966bc10f063", resourceCulture);
            }
        }
        
        internal static string c502cd04_8525_4979_9056_02b4fac61a5d {
            get {
                return ResourceManager.GetString("c502cd04-8525-4979-9056-02b4fac61a5d", resourceCulture);
            }
        }
        
        internal static string c50c63d2_6af9_46b2_bfa5_e5e01b32fbd4 {
            get {
                return ResourceManager.GetString("c50c63d2-6af9-46b2-bfa5-e5e01b32fbd4", resourceCulture);
            }
        }
        
        internal static string c5223a97_2915_4996_881a_db5e651d2e7f {
            get {
                return ResourceManager.GetString("c5223a97-2915-4996-881a-db5e651d2e7f", resourceCulture);
            }
        }
        
        internal static string c5299964_40bc_4ce7_bca0_168d0d761fe5 {
            get {
                return ResourceManager.GetString("c5299964-40bc-4ce7-bca0-168d0d761fe5", resourceCulture);
            }
        }
        
        internal static string c5323901_da0f_48ca_b565_5a4784049666 {
            get {
                return ResourceManager.GetString("c5323901-da0f-48ca-b565-5a4784049666", resourceCulture);
            }
        }
        
        internal static string c53adc04_6f82_4157_b679_3399fbb4df69 {
            get {
                return ResourceManager.GetString("c53adc04-6f82-4157-b679-3399fbb4df69", resourceCulture);
            }
        }
        
        internal static string c53bc705_5fbe_456c_9513_3584302e3186 {
            get {
                return ResourceManager.GetString("c53bc705-5fbe-456c-9513-3584302e3186", resourceCulture);
            }
        }
        
        internal static string c5469439_9a4f_47ec_8a61_299f4579d7b6 {
            get {
                return ResourceManager.GetString("c5469439-9a4f-47ec-8a61-299f4579d7b6", resourceCulture);
            }
        }
        
        internal static string c54b1083_046c_430c_b28d_521e2178c6cc {
            get {
                return ResourceManager.GetString("c54b1083-046c-430c-b28d-521e2178c6cc", resourceCulture);
            }
        }
        
        internal static string c5537451_d573_44ce_9a94_1092074dde9e {
            get {
                return ResourceManager.GetString("c5537451-d573-44ce-9a94-1092074dde9e", resourceCulture);
            }
        }
        
        internal static string c553f46a_3515_4da9_b398_de799cb58721 {
            get {
                return ResourceManager.GetString("c553f46a-3515-4da9-b398-de799cb58721", resourceCulture);
            }
        }
        
        internal static string c56d4522_3928_46a1_a7ce_b82bc3751efa {
            get {
                return ResourceManager.GetString("c56d4522-3928-46a1-a7ce-b82bc3751efa", resourceCulture);
            }
        }
        
        internal static string c56f827b_e528_4ba1_985f_388bcec7d374 {
            get {
                return ResourceManager.GetString("c56f827b-e528-4ba1-985f-388bcec7d374", resourceCulture);
            }
        }
        
        internal static string c56f9da2_9420_4962_b6dd_70fdf9e9f4df {
            get {
                return ResourceManager.GetString("c56f9da2-9420-4962-b6dd-70fdf9e9f4df", resourceCulture);
            }
        }
        
        internal static string c578423b_ac36_4f73_9caf_6e59e3fa061a {
            get {
                return ResourceManager.GetString("c578423b-ac36-4f73-9caf-6e59e3fa061a", resourceCulture);
            }
        }
        
        internal static string c57a4a3a_f517_4b95_9ff6_656c56a8b16e {
            get {
                return ResourceManager.GetString("c57a4a3a-f517-4b95-9ff6-656c56a8b16e", resourceCulture);
            }
        }
        
        internal static string c592776c_3a7d_41f0_8118_7b5a1dc77c5a {
            get {
                return ResourceManager.GetString("c592776c-3a7d-41f0-8118-7b5a1dc77c5a", resourceCulture);
            }
        }
        
        internal static string c5948db6_aa62_4795_af3e_68b6f4954b4b {
            get {
                return ResourceManager.GetString("c5948db6-aa62-4795-af3e-68b6f4954b4b", resourceCulture);
            }
        }
        
        internal static string c5959171_5ecf_4a64_a031_9bb870226acf {
            get {
                return ResourceManager.GetString("c5959171-5ecf-4a64-a031-9bb870226acf", resourceCulture);
            }
        }
        
        internal static string c5a036c5_a3fb_4fc4_8e36_1c84d8616675 {
            get {
                return ResourceManager.GetString("c5a036c5-a3fb-4fc4-8e36-1c84d8616675", resourceCulture);
            }
        }
        
        internal static string c5a1c17e_ccfd_4963_9c2f_be6e26da2ced {
            get {
                return ResourceManager.GetString("c5a1c17e-ccfd-4963-9c2f-be6e26da2ced", resourceCulture);
            }
        }
        
        internal static string c5a301e7_45e9_4491_ad9c_568ace96930e {
            get {
                return ResourceManager.GetString("c5a301e7-45e9-4491-ad9c-568ace96930e", resourceCulture);
            }
        }
        
        internal static string c5a682a1_5992_4c22_9e99_55829ef8c3b0 {
            get {
                return ResourceManager.GetString("c5a682a1-5992-4c22-9e99-55829ef8c3b0", resourceCulture);
            }
        }
        
        internal static string c5a89453_823a_4869_be94_660d0ed713b3 {
            get {
                return ResourceManager.GetString("c5a89453-823a-4869-be94-660d0ed713b3", resourceCulture);
            }
        }
        
        internal static string c5b108aa_ce35_4930_ab73_9929b011e602 {
            get {
                return ResourceManager.GetString("c5b108aa-ce35-4930-ab73-9929b011e602", resourceCulture);
            }
        }
        
        internal static string c5b1e8e6_10e5_48ef_9438_b1063f4c0704 {
            get {
                return ResourceManager.GetString("c5b1e8e6-10e5-48ef-9438-b1063f4c0704", resourceCulture);
            }
        }
        
        internal static string c5b5b2b4_1ead_497f_920b_acf5c32e93b2 {
            get {
                return ResourceManager.GetString("c5b5b2b4-1ead-497f-920b-acf5c32e93b2", resourceCulture);
            }
        }
        
        internal static string c5c02547_ac17_431f_bade_d669cce29835 {
            get {
                return ResourceManager.GetString("c5c02547-ac17-431f-bade-d669cce29835", resourceCulture);
            }
        }
        
        internal static string c5cb6124_036d_468d_ab78_fccca71d9764 {
            get {
                return ResourceManager.GetString("c5cb6124-036d-468d-ab78-fccca71d9764", resourceCulture);
            }
        }
        
        internal static string c5d75caf_9219_4239_9477_b85cafc5ec16 {
            get {
                return ResourceManager.GetString("c5d75caf-9219-4239-9477-b85cafc5ec16", resourceCulture);
            }
        }
        
        internal static string c5e0854a_89d9_41a6_abbe_dc44215935b3 {
            get {
                return ResourceManager.GetString("c5e0854a-89d9-41a6-abbe-dc44215935b3", resourceCulture);
            }
        }
        
        internal static string c5f5e43a_caf1_4b9f_87fa_570b94cbe152 {
            get {
                return ResourceManager.GetString("c5f5e43a-caf1-4b9f-87fa-570b94cbe152", resourceCulture);
            }
        }
        
        internal static string c60a9ef1_71b6_469f_94bf_6843b8fda697 {
            get {
                return ResourceManager.GetString("c60a9ef1-71b6-469f-94bf-6843b8fda697", resourceCulture);
            }
        }
        
        internal static string c61953cc_780e_4cf7_82b9_d6bc2037daf6 {
            get {
                return ResourceManager.GetString("c61953cc-780e-4cf7-82b9-d6bc2037daf6", resourceCulture);
            }
        }
        
        internal static string c61b92e0_a8a8_4a38_87f3_ed6218e41c3e {
            get {
                return ResourceManager.GetString("c61b92e0-a8a8-4a38-87f3-ed6218e41c3e", resourceCulture);
            }
        }
        
        internal static string c61c4ab0_8f30_4c29_83cc_1f9a8b921817 {
            get {
                return ResourceManager.GetString("c61c4ab0-8f30-4c29-83cc-1f9a8b921817", resourceCulture);
            }
        }
        
        internal static string c61e2200_782c_4d6a_a1a8_1550badb63fb {
            get {
                return ResourceManager.GetString("c61e2200-782c-4d6a-a1a8-1550badb63fb", resourceCulture);
            }
        }
        
        internal static string c6248c5d_6f74_474f_ac67_0d5a1246d1d2 {
            get {
                return ResourceManager.GetString("c6248c5d-6f74-474f-ac67-0d5a1246d1d2", resourceCulture);
            }
        }
        
        internal static string c624de66_f47d_4c2d_9ff0_8050626132e7 {
            get {
                return ResourceManager.GetString("c624de66-f47d-4c2d-9ff0-8050626132e7", resourceCulture);
            }
        }
        
        internal static string c62d0f66_f137_4189_84c1_23a412f1bd93 {
            get {
                return ResourceManager.GetString("c62d0f66-f137-4189-84c1-23a412f1bd93", resourceCulture);
            }
        }
        
        internal static string c6394105_899b_4236_8370_4f7ad4d0c0ad {
            get {
                return ResourceManager.GetString("c6394105-899b-4236-8370-4f7ad4d0c0ad", resourceCulture);
            }
        }
        
        internal static string c64ac243_0458_4e28_8c39_061a25e830a9 {
            get {
                return ResourceManager.GetString("c64ac243-0458-4e28-8c39-061a25e830a9", resourceCulture);
            }
        }
        
        internal static string c64b45b1_fa80_4b45_9da8_52659bb4f428 {
            get {
                return ResourceManager.GetString("c64b45b1-fa80-4b45-9da8-52659bb4f428", resourceCulture);
            }
        }
        
        internal static string c64bd48c_47ea_4bec_8617_1893866adc36 {
            get {
                return ResourceManager.GetString("c64bd48c-47ea-4bec-8617-1893866adc36", resourceCulture);
            }
        }
        
        internal static string c65cff34_e5eb_4c4d_9538_5434dca73b3a {
            get {
                return ResourceManager.GetString("c65cff34-e5eb-4c4d-9538-5434dca73b3a", resourceCulture);
            }
        }
        
        internal static string c662a848_8770_449b_a024_9ff9efc0e030 {
            get {
                return ResourceManager.GetString("c662a848-8770-449b-a024-9ff9efc0e030", resourceCulture);
            }
        }
        
        internal static string c663d2a0_f233_482e_aa36_14e4bd4a1e40 {
            get {
                return ResourceManager.GetString("c663d2a0-f233-482e-aa36-14e4bd4a1e40", resourceCulture);
            }
        }
        
        internal static string c6676c57_12a6_4df0_91f5_89603f3790d0 {
            get {
                return ResourceManager.GetString("c6676c57-12a6-4df0-91f5-89603f3790d0", resourceCulture);
            }
        }
        
        internal static string c66a65a1_4a39_4f1e_9e42_81f92c30602e {
            get {
                return ResourceManager.GetString("c66a65a1-4a39-4f1e-9e42-81f92c30602e", resourceCulture);
            }
        }
        
        internal static string c67884ba_f3b9_48cf_90e2_5d63cebf4d67 {
            get {
                return ResourceManager.GetString("c67884ba-f3b9-48cf-90e2-5d63cebf4d67", resourceCulture);
            }
        }
        
        internal static string c6788b31_7e19_4d89_8824_f26f988fd607 {
            get {
                return ResourceManager.GetString("c6788b31-7e19-4d89-8824-f26f988fd607", resourceCulture);
            }
        }
        
        internal static string c6924c69_96ee_40e3_aaf5_4a761ebd92bf {
            get {
                return ResourceManager.GetString("c6924c69-96ee-40e3-aaf5-4a761ebd92bf", resourceCulture);
            }
        }
    }
}
