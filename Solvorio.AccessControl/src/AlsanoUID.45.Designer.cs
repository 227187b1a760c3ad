namespace Solvorio.AccessControl {
    using System.Resources;
    using System.CodeDom.Compiler;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class AlsanoUID {
        internal static string b0758e63_d9cd_4d27_af3f_5dd8eeb9a212 {
            get {
                return ResourceManager.GetString("b0758e63-d9cd-4d27-af3f-5dd8eeb9a212", resourceCulture);
            }
        }
        
        internal static string b0784d8c_1c17_43af_909f_0ef0a2c4ee07 {
            get {
                return ResourceManager.GetString("b0784d8c-1c17-43af-909f-0ef0a2c4ee07", resourceCulture);
            }
        }
        
        internal static string b080b7cb_1990_4cce_969c_53c333afad59 {
            get {
                return ResourceManager.GetString("b080b7cb-1990-4cce-969c-53c333afad59", resourceCulture);
            }
        }
        
        internal static string b084dcfd_cbf5_46a8_8fb9_a69f83958bd1 {
            get {
                return ResourceManager.GetString("b084dcfd-cbf5-46a8-8fb9-a69f83958bd1", resourceCulture);
            }
        }
        
        internal static string b0851e9c_0d95_4961_97c2_25a13c84afd8 {
            get {
                return ResourceManager.GetString("b0851e9c-0d95-4961-97c2-25a13c84afd8", resourceCulture);
            }
        }
        
        internal static string b0869f3e_dc69_4adb_b069_36dc645a0fd8 {
            get {
                return ResourceManager.GetString("b0869f3e-dc69-4adb-b069-36dc645a0fd8", resourceCulture);
            }
        }
        
        internal static string b08959e0_3ad1_48fa_aa45_5a4431098e59 {
            get {
                return ResourceManager.GetString("b08959e0-3ad1-48fa-aa45-5a4431098e59", resourceCulture);
            }
        }
        
        internal static string b0951c7c_e4b6_4d47_b129_1a174378e879 {
            get {
                return ResourceManager.GetString("b0951c7c-e4b6-4d47-b129-1a174378e879", resourceCulture);
            }
        }
        
        internal static string b095dd11_28ea_4b78_b41f_9fa744795082 {
            get {
                return ResourceManager.GetString("b095dd11-28ea-4b78-b41f-9fa744795082", resourceCulture);
            }
        }
        
        internal static string b09a6764_5ff4_49c4_8f69_422e2c733f0d {
            get {
                return ResourceManager.GetString("b09a6764-5ff4-49c4-8f69-422e2c733f0d", resourceCulture);
            }
        }
        
        internal static string b09f1133_1540_46d0_bec8_b953dbdf623f {
            get {
                return ResourceManager.GetString("b09f1133-1540-46d0-bec8-b953dbdf623f", resourceCulture);
            }
        }
        
        internal static string b0a65849_6a0a_40f9_9584_c7af582373ba {
            get {
                return ResourceManager.GetString("b0a65849-6a0a-40f9-9584-c7af582373ba", resourceCulture);
            }
        }
        
        internal static string b0a8d549_af65_4ba6_8a92_5436e3aa795d {
            get {
                return ResourceManager.GetString("b0a8d549-af65-4ba6-8a92-5436e3aa795d", resourceCulture);
            }
        }
        
        internal static string b0ace07b_a3bc_475f_ab8a_43d922b05607 {
            get {
                return ResourceManager.GetString("b0ace07b-a3bc-475f-ab8a-43d922b05607", resourceCulture);
            }
        }
        
        internal static string b0af472e_7c5d_4112_b970_dee8da03cf57 {
            get {
                return ResourceManager.GetString("b0af472e-7c5d-4112-b970-dee8da03cf57", resourceCulture);
            }
        }
        
        internal static string b0b033d5_002a_495c_a3fd_d5d0ecf20c2f {
            get {
                return ResourceManager.GetString("b0b033d5-002a-495c-a3fd-d5d0ecf20c2f", resourceCulture);
            }
        }
        
        internal static string b0c7cb64_9511_40af_ac59_2907eaee76ef {
            get {
                return ResourceManager.GetString("b0c7cb64-9511-40af-ac59-2907eaee76ef", resourceCulture);
            }
        }
        
        internal static string b0c7f425_d5ac_4ac9_9aa9_4301f0987275 {
            get {
                return ResourceManager.GetString("b0c7f425-d5ac-4ac9-9aa9-4301f0987275", resourceCulture);
            }
        }
        
        internal static string b0cb52bc_a9ae_44dd_89a5_e9bfa77c8a30 {
            get {
                return ResourceManager.GetString("b0cb52bc-a9ae-44dd-89a5-e9bfa77c8a30", resourceCulture);
            }
        }
        
        internal static string b0d8c46d_1739_4e06_b345_c3ac3e2b3266 {
            get {
                return ResourceManager.GetString("b0d8c46d-1739-4e06-b345-c3ac3e2b3266", resourceCulture);
            }
        }
        
        internal static string b0e1f968_7aeb_4011_a4d2_87fd00acb7ea {
            get {
                return ResourceManager.GetString("b0e1f968-7aeb-4011-a4d2-87fd00acb7ea", resourceCulture);
            }
        }
        
        internal static string b0e590d4_4765_4d35_a772_ee6e89dfab9d {
            get {
                return ResourceManager.GetString("b0e590d4-4765-4d35-a772-ee6e89dfab9d", resourceCulture);
            }
        }
        
        internal static string b0e64fd1_ca6d_4daa_8e75_ccfcf3a7492a {
            get {
                return ResourceManager.GetString("b0e64fd1-ca6d-4daa-8e75-ccfcf3a7492a", resourceCulture);
            }
        }
        
        internal static string b0eb841c_5173_4236_b2c6_dc69817a073b {
            get {
                return ResourceManager.GetString("b0eb841c-5173-4236-b2c6-dc69817a073b", resourceCulture);
            }
        }
        
        internal static string b0ee685f_74f6_459b_beb1_8b8cf6dd05a1 {
            get {
                return ResourceManager.GetString("b0ee685f-74f6-459b-beb1-8b8cf6dd05a1", resourceCulture);
            }
        }
        
        internal static string b0f23cf5_73e3_4239_8f3d_dcc7ee9c3a2a {
            get {
                return ResourceManager.GetString("b0f23cf5-73e3-4239-8f3d-dcc7ee9c3a2a", resourceCulture);
            }
        }
        
        internal static string b0f3da3b_248f_41e1_871d_268e575df7bc {
            get {
                return ResourceManager.GetString("b0f3da3b-248f-41e1-871d-268e575df7bc", resourceCulture);
            }
        }
        
        internal static string b1197980_9906_48a9_87fc_10aac4d6b5b3 {
            get {
                return ResourceManager.GetString("b1197980-9906-48a9-87fc-10aac4d6b5b3", resourceCulture);
            }
        }
        
        internal static string b11b0fd1_2124_4853_a63a_42482bcbe0b6 {
            get {
                return ResourceManager.GetString("b11b0fd1-2124-4853-a63a-42482bcbe0b6", resourceCulture);
            }
        }
        
        internal static string b11f7b32_bab4_4b6c_8b21_c0e3fca54d29 {
            get {
                return ResourceManager.GetString("b11f7b32-bab4-4b6c-8b21-c0e3fca54d29", resourceCulture);
            }
        }
        
        internal static string b121bdb5_e6ab_489e_83c2_6cd4b8eccf96 {
            get {
                return ResourceManager.GetString("b121bdb5-e6ab-489e-83c2-6cd4b8eccf96", resourceCulture);
            }
        }
        
        internal static string b12dee99_adec_45ef_9d65_22a89c530c07 {
            get {
                return ResourceManager.GetString("b12dee99-adec-45ef-9d65-22a89c530c07", resourceCulture);
            }
        }
        
        internal static string b12ec5ff_fad4_47aa_a1a2_e9e6e21e5edc {
            get {
                return ResourceManager.GetString("b12ec5ff-fad4-47aa-a1a2-e9e6e21e5edc", resourceCulture);
            }
        }
        
        internal static string b1338d20_efa1_4280_90d0_211feebdad59 {
            get {
                return ResourceManager.GetString("b1338d20-efa1-4280-90d0-211feebdad59", resourceCulture);
            }
        }
        
        internal static string b136e132_7868_4852_8357_3e7d5f56bf62 {
            get {
                return ResourceManager.GetString("b136e132-7868-4852-8357-3e7d5f56bf62", resourceCulture);
            }
        }
        
        internal static string b1383242_68d2_41b9_871b_09cd62806fc5 {
            get {
                return ResourceManager.GetString("b1383242-68d2-41b9-871b-09cd62806fc5", resourceCulture);
            }
        }
        
        internal static string b13bb6ed_3351_43eb_8085_6b734c1883a0 {
            get {
                return ResourceManager.GetString("b13bb6ed-3351-43eb-8085-6b734c1883a0", resourceCulture);
            }
        }
        
        internal static string b1481b75_8cbe_4ec7_bddb_8f15316762eb {
            get {
                return ResourceManager.GetString("b1481b75-8cbe-4ec7-bddb-8f15316762eb", resourceCulture);
            }
        }
        
        internal static string b14aa7f3_d6d1_47e8_b1b4_39fa5286f517 {
            get {
                return ResourceManager.GetString("b14aa7f3-d6d1-47e8-b1b4-39fa5286f517", resourceCulture);
            }
        }
        
        internal static string b14dc816_4092_4490_b011_753d4c5285f5 {
            get {
                return ResourceManager.GetString("b14dc816-4092-4490-b011-753d4c5285f5", resourceCulture);
            }
        }
        
        internal static string b14e508f_af91_44bf_a61a_d5030e4bab5e {
            get {
                return ResourceManager.GetString("b14e508f-af91-44bf-a61a-d5030e4bab5e", resourceCulture);
            }
        }
        
        internal static string b1552b2f_29c7_4787_a5a5_4bc4209c8385 {
            get {
                return ResourceManager.GetString("b1552b2f-29c7-4787-a5a5-4bc4209c8385", resourceCulture);
            }
        }
        
        internal static string b1562568_0fe7_4eef_aa7a_c85cd8cf0d9a {
            get {
                return ResourceManager.GetString("b1562568-0fe7-4eef-aa7a-c85cd8cf0d9a", resourceCulture);
            }
        }
        
        internal static string b158cd47_0045_4eb1_8369_3ff0bb29b924 {
            get {
                return ResourceManager.GetString("b158cd47-0045-4eb1-8369-3ff0bb29b924", resourceCulture);
            }
        }
        
        internal static string b15a7377_8da2_493e_b072_04db7a50e62d {
            get {
                return ResourceManager.GetString("b15a7377-8da2-493e-b072-04db7a50e62d", resourceCulture);
            }
        }
        
        internal static string b15c4930_dd76_418a_a1d7_599ff262c922 {
            get {
                return ResourceManager.GetString("b15c4930-dd76-418a-a1d7-599ff262c922", resourceCulture);
            }
        }
        
        internal static string b1648b84_8d85_4fd1_a613_7a13b647d3d5 {
            get {
                return ResourceManager.GetString("b1648b84-8d85-4fd1-a613-7a13b647d3d5", resourceCulture);
            }
        }
        
        internal static string b1670493_02e6_41e7_bab7_b8a700a4ae23 {
            get {
                return ResourceManager.GetString("b1670493-02e6-41e7-bab7-b8a700a4ae23", resourceCulture);
            }
        }
        
        internal static string b16a0717_8abf_48ce_a947_5c3c7625afab {
            get {
                return ResourceManager.GetString("b16a0717-8abf-48ce-a947-5c3c7625afab", resourceCulture);
            }
        }
        
        internal static string b16f4c71_1187_4ca9_a2d2_d8ba79439de4 {
            get {
                return ResourceManager.GetString("b16f4c71-1187-4ca9-a2d2-d8ba79439de4", resourceCulture);
            }
        }
        
        internal static string b16f9579_29af_4df0_a36d_7376768d1889 {
            get {
                return ResourceManager.GetString("b16f9579-29af-4df0-a36d-7376768d1889", resourceCulture);
            }
        }
        
        internal static string b17404b9_3ed5_4f23_af30_4694e4c3170b {
            get {
                return ResourceManager.GetString("b17404b9-3ed5-4f23-af30-4694e4c3170b", resourceCulture);
            }
        }
        
        internal static string b1754a10_4679_4198_8444_5d22ed8d3806 {
            get {
                return ResourceManager.GetString("b1754a10-4679-4198-8444-5d22ed8d3806", resourceCulture);
            }
        }
        
        internal static string b18323f4_01f4_4025_bb86_f1bc9b31ba92 {
            get {
                return ResourceManager.GetString("b18323f4-01f4-4025-bb86-f1bc9b31ba92", resourceCulture);
            }
        }
        
        internal static string b1891074_cb70_4a03_86cf_68056ecd8f4b {
            get {
                return ResourceManager.GetString("b1891074-cb70-4a03-86cf-68056ecd8f4b", resourceCulture);
            }
        }
        
        internal static string b18aac72_123b_4067_8eea_664050c90d19 {
            get {
                return ResourceManager.GetString("b18aac72-123b-4067-8eea-664050c90d19", resourceCulture);
            }
        }
        
        internal static string b19201e7_8ac5_46c3_9d04_2737b136a141 {
            get {
                return ResourceManager.GetString("b19201e7-8ac5-46c3-9d04-2737b136a141", resourceCulture);
            }
        }
        
        internal static string b195d85d_70b0_4adc_8f78_1ad8addd316e {
            get {
                return ResourceManager.GetString("b195d85d-70b0-4adc-8f78-1ad8addd316e", resourceCulture);
            }
        }
        
        internal static string b1975152_dbf7_40b6_9df9_f987ec63b99b {
            get {
                return ResourceManager.GetString("b1975152-dbf7-40b6-9df9-f987ec63b99b", resourceCulture);
            }
        }
        
        internal static string b19d8410_dd3b_4cc8_9ba4_eeef5ee7f6c7 {
            get {
                return ResourceManager.GetString("b19d8410-dd3b-4cc8-9ba4-eeef5ee7f6c7", resourceCulture);
            }
        }
        
        internal static string b1a41cf6_cade_4fec_8bad_42161d60052d {
            get {
                return ResourceManager.GetString("b1a41cf6-cade-4fec-8bad-42161d60052d", resourceCulture);
            }
        }
        
        internal static string b1a6ac02_7fef_4306_ba26_bf85b796094d {
            get {
                return ResourceManager.GetString("b1a6ac02-7fef-4306-ba26-bf85b796094d", resourceCulture);
            }
        }
        
        internal static string b1b511fd_96ab_4347_bc46_19259c9c617c {
            get {
                return ResourceManager.GetString("b1b511fd-96ab-4347-bc46-19259c9c617c", resourceCulture);
            }
        }
        
        internal static string b1b9c1a1_5684_4d15_b025_7ac97ab3073d {
            get {
                return ResourceManager.GetString("b1b9c1a1-5684-4d15-b025-7ac97ab3073d", resourceCulture);
            }
        }
        
        internal static string b1ba0a11_54c5_49c0_a63c_40322e5734c6 {
            get {
                return ResourceManager.GetString("b1ba0a11-54c5-49c0-a63c-40322e5734c6", resourceCulture);
            }
        }
        
        internal static string b1be20ac_45fd_46bf_8a5d_3409f7f6bf04 {
            get {
                return ResourceManager.GetString("b1be20ac-45fd-46bf-8a5d-3409f7f6bf04", resourceCulture);
            }
        }
        
        internal static string b1c1c316_f3d2_4772_aefd_8c720836c84a {
            get {
                return ResourceManager.GetString("b1c1c316-f3d2-4772-aefd-8c720836c84a", resourceCulture);
            }
        }
        
        internal static string b1d18e5f_b973_4996_a92a_91a83914401a {
            get {
                return ResourceManager.GetString("b1d18e5f-b973-4996-a92a-91a83914401a", resourceCulture);
            }
        }
        
        internal static string b1d1acd8_7c34_4ed3_ba64_425a6563d47f {
            get {
                return ResourceManager.GetString("b1d1acd8-7c34-4ed3-ba64-425a6563d47f", resourceCulture);
            }
        }
        
        internal static string b1d622e6_538d_44a0_ac88_fe97236e4a8c {
            get {
                return ResourceManager.GetString("b1d622e6-538d-44a0-ac88-fe97236e4a8c", resourceCulture);
            }
        }
        
        internal static string b1d6ae51_3c96_4954_859c_94b42ca838bc {
            get {
                return ResourceManager.GetString("b1d6ae51-3c96-4954-859c-94b42ca838bc", resourceCulture);
            }
        }
        
        internal static string b1e47faa_fd94_497c_bf8e_7911019aca87 {
            get {
                return ResourceManager.GetString("b1e47faa-fd94-497c-bf8e-7911019aca87", resourceCulture);
            }
        }
        
        internal static string b1f0e005_5503_4f1e_8ddc_09b27e9fcbda {
            get {
                return ResourceManager.GetString("b1f0e005-5503-4f1e-8ddc-09b27e9fcbda", resourceCulture);
            }
        }
        
        internal static string b1f94b3d_fb43_40e2_bd0d_528671ff458f {
            get {
                return ResourceManager.GetString("b1f94b3d-fb43-40e2-bd0d-528671ff458f", resourceCulture);
            }
        }
        
        internal static string b1fb8810_910f_46ac_a321_105903ee15b8 {
            get {
                return ResourceManager.GetString("b1fb8810-910f-46ac-a321-105903ee15b8", resourceCulture);
            }
        }
        
        internal static string b208827f_e020_43a0_93ef_7c5da578b383 {
            get {
                return ResourceManager.GetString("b208827f-e020-43a0-93ef-7c5da578b383", resourceCulture);
            }
        }
        
        internal static string b21897f4_6061_472d_9dbf_9a2faa64677a {
            get {
                return ResourceManager.GetString("b21897f4-6061-472d-9dbf-9a2faa64677a", resourceCulture);
            }
        }
        
        internal static string b21d1e67_5fe8_4a2b_bb93_5e3decd2d57a {
            get {
                return ResourceManager.GetString("b21d1e67-5fe8-4a2b-bb93-5e3decd2d57a", resourceCulture);
            }
        }
        
        internal static string b21faf67_75ce_490f_93c5_390b44988298 {
            get {
                return ResourceManager.GetString("b21faf67-75ce-490f-93c5-390b44988298", resourceCulture);
            }
        }
        
        internal static string b21fd357_982c_4491_bf01_683e867383b7 {
            get {
                return ResourceManager.GetString("b21fd357-982c-4491-bf01-683e867383b7", resourceCulture);
            }
        }
        
        internal static string b2210ba3_8714_40d2_9a0e_a3eca24766e5 {
            get {
                return ResourceManager.GetString("b2210ba3-8714-40d2-9a0e-a3eca24766e5", resourceCulture);
            }
        }
        
        internal static string b2343db9_bfaf_482a_a570_2bdbe9dabf55 {
            get {
                return ResourceManager.GetString("b2343db9-bfaf-482a-a570-2bdbe9dabf55", resourceCulture);
            }
        }
        
        internal static string b239b100_b7a4_44ae_859e_01f6ff4f432d {
            get {
                return ResourceManager.GetString("b239b100-b7a4-44ae-859e-01f6ff4f432d", resourceCulture);
            }
        }
        
        internal static string b23b6a17_dfce_407f_b6b0_debf7331d24a {
            get {
                return ResourceManager.GetString("b23b6a17-dfce-407f-b6b0-debf7331d24a", resourceCulture);
            }
        }
        
        internal static string b241f52c_772b_4724_bd20_aa4675098dfa {
            get {
                return ResourceManager.GetString("b241f52c-772b-4724-bd20-aa4675098dfa", resourceCulture);
            }
        }
        
        internal static string b2432dba_0ae4_49eb_93bb_c642f385a8ca {
            get {
                return ResourceManager.GetString("b2432dba-0ae4-49eb-93bb-c642f385a8ca", resourceCulture);
            }
        }
        
        internal static string b24793ca_d34b_4364_a2b4_16cdcbc9707d {
            get {
                return ResourceManager.GetString("b24793ca-d34b-4364-a2b4-16cdcbc9707d", resourceCulture);
            }
        }
        
        internal static string b249831c_ce90_4276_9429_6779df0636bd {
            get {
                return ResourceManager.GetString("b249831c-ce90-4276-9429-6779df0636bd", resourceCulture);
            }
        }
        
        internal static string b24d3055_9172_40e4_903d_6c2be62a9a1c {
            get {
                return ResourceManager.GetString("b24d3055-9172-40e4-903d-6c2be62a9a1c", resourceCulture);
            }
        }
        
        internal static string b24e4efc_6d24_49d1_9baf_bd8867c698d6 {
            get {
                return ResourceManager.GetString("b24e4efc-6d24-49d1-9baf-bd8867c698d6", resourceCulture);
            }
        }
        
        internal static string b25b7387_9ead_468d_bb42_78ec459c7d6c {
            get {
                return ResourceManager.GetString("b25b7387-9ead-468d-bb42-78ec459c7d6c", resourceCulture);
            }
        }
        
        internal static string b2608150_192d_4a2c_a4d1_6cb2007b0130 {
            get {
                return ResourceManager.GetString("b2608150-192d-4a2c-a4d1-6cb2007b0130", resourceCulture);
            }
        }
        
        internal static string b262c0cd_e918_40fa_86f3_fe248e590240 {
            get {
                return ResourceManager.GetString("b262c0cd-e918-40fa-86f3-fe248e590240", resourceCulture);
            }
        }
        
        internal static string b268b988_a8e0_4d57_b1ff_2e651b20f4f2 {
            get {
                return ResourceManager.GetString("b268b988-a8e0-4d57-b1ff-2e651b20f4f2", resourceCulture);
            }
        }
        
        internal static string b269e622_5a97_4975_bc6c_03b0efb2eb37 {
            get {
                return ResourceManager.GetString("b269e622-5a97-4975-bc6c-03b0efb2eb37", resourceCulture);
            }
        }
        
        internal static string b26cd938_bad1_4980_8a58_29c0690d5790 {
            get {
                return ResourceManager.GetString("b26cd938-bad1-4980-8a58-29c0690d5790", resourceCulture);
            }
        }
        
        internal static string b26d830e_e69a_451f_b474_2f77e9d0118e {
            get {
                return ResourceManager.GetString("b26d830e-e69a-451f-b474-2f77e9d0118e", resourceCulture);
            }
        }
        
        internal static string b26f7b85_c192_48a8_b1d0_926b291013ce {
            get {
                return ResourceManager.GetString("b26f7b85-c192-48a8-b1d0-926b291013ce", resourceCulture);
            }
        }
        
        internal static string b271ec6e_2b18_4d51_86a9_c62666d1cc43 {
            get {
                return ResourceManager.GetString("b271ec6e-2b18-4d51-86a9-c62666d1cc43", resourceCulture);
            }
        }
        
        internal static string b271f0fb_0ed4_4ad7_8383_f4d817c1769b {
            get {
                return ResourceManager.GetString("b271f0fb-0ed4-4ad7-8383-f4d817c1769b", resourceCulture);
            }
        }
        
        internal static string b27d6722_7997_47f0_b755_a05d2f443357 {
            get {
                return ResourceManager.GetString("b27d6722-7997-47f0-b755-a05d2f443357", resourceCulture);
            }
        }
        
        internal static string b2823d8f_b521_4340_8a05_5c295783cbd4 {
            get {
                return ResourceManager.GetString("b2823d8f-b521-4340-8a05-5c295783cbd4", resourceCulture);
            }
        }
        
        internal static string b2923102_88f8_4647_bec9_716a01e4c05c {
            get {
                return ResourceManager.GetString("b2923102-88f8-4647-bec9-716a01e4c05c", resourceCulture);
            }
        }
        
        internal static string b2929cbd_6ce7_44e1_8084_faf7b092529f {
            get {
                return ResourceManager.GetString("b2929cbd-6ce7-44e1-8084-faf7b092529f", resourceCulture);
            }
        }
        
        internal static string b29c3629_30b4_4c39_93b5_8d6d41df40dd {
            get {
                return ResourceManager.GetString("b29c3629-30b4-4c39-93b5-8d6d41df40dd", resourceCulture);
            }
        }
        
        internal static string b2a1f591_baae_4cad_b776_279bafc1d8f9 {
            get {
                return ResourceManager.GetString("b2a1f591-baae-4cad-b776-279bafc1d8f9", resourceCulture);
            }
        }
        
        internal static string b2af9c9b_c733_4bdd_8510_362f66f3cb63 {
            get {
                return ResourceManager.GetString("b2af9c9b-c733-4bdd-8510-362f66f3cb63", resourceCulture);
            }
        }
        
        internal static string b2b1ebf9_6178_4285_b5a0_10e091bc825b {
            get {
                return ResourceManager.GetString("b2b1ebf9-6178-4285-b5a0-10e091bc825b", resourceCulture);
            }
        }
        
        internal static string b2b42d6c_bb16_4c20_9f23_47d1f140f43d {
            get {
                return ResourceManager.GetString("b2b42d6c-bb16-4c20-9f23-47d1f140f43d", resourceCulture);
            }
        }
        
        internal static string b2ba025b_395f_46ca_b6ed_a256f6c12378 {
            get {
                return ResourceManager.GetString("b2ba025b-395f-46ca-b6ed-a256f6c12378", resourceCulture);
            }
        }
        
        internal static string b2bf1e87_83b5_405b_b646_0ea6460985c8 {
            get {
                return ResourceManager.GetString("b2bf1e87-83b5-405b-b646-0ea6460985c8", resourceCulture);
            }
        }
        
        internal static string b2bf3b44_3db0_4c73_b232_b305ce3f647a {
            get {
                return ResourceManager.GetString("b2bf3b44-3db0-4c73-b232-b305ce3f647a", resourceCulture);
            }
        }
        
        internal static string b2c13f0f_bd41_4536_96fb_e20a97fb4151 {
            get {
                return ResourceManager.GetString("b2c13f0f-bd41-4536-96fb-e20a97fb4151", resourceCulture);
            }
        }
        
        internal static string b2d459fb_b2e5_4bae_93ff_37eb60ce7c1c {
            get {
                return ResourceManager.GetString("b2d459fb-b2e5-4bae-93ff-37eb60ce7c1c", resourceCulture);
            }
        }
        
        internal static string b2d6e907_6b43_41e2_9620_8dd79618942e {
            get {
                return ResourceManager.GetString("b2d6e907-6b43-41e2-9620-8dd79618942e", resourceCulture);
            }
        }
        
        internal static string b2dc675e_5f63_47da_b90e_cef679abb1e3 {
            get {
                return ResourceManager.GetString("b2dc675e-5f63-47da-b90e-cef679abb1e3", resourceCulture);
            }
        }
        
        internal static string b2ec6bd6_4323_46c6_816b_0e44aab9df26 {
            get {
                return ResourceManager.GetString("b2ec6bd6-4323-46c6-816b-0e44aab9df26", resourceCulture);
            }
        }
        
        internal static string b2f2965d_8383_4dee_ad6d_74d909c01b4d {
            get {
                return ResourceManager.GetString("b2f2965d-8383-4dee-ad6d-74d909c01b4d", resourceCulture);
            }
        }
        
        internal static string b2f4ec9a_b12f_4e36_968d_fe0396876eca {
            get {
                return ResourceManager.GetString("b2f4ec9a-b12f-4e36-968d-fe0396876eca", resourceCulture);
            }
        }
        
        internal static string b2f5d289_eb4a_4f74_b0d6_2dd873a34a0a {
            get {
                return ResourceManager.GetString("b2f5d289-eb4a-4f74-b0d6-2dd873a34a0a", resourceCulture);
            }
        }
        
        internal static string b30a37ea_09e3_44d5_8a17_0564fd3613f8 {
            get {
                return ResourceManager.GetString("b30a37ea-09e3-44d5-8a17-0564fd3613f8", resourceCulture);
            }
        }
        
        internal static string b30ab01a_403f_40aa_a480_d224a1c18d7b {
            get {
                return ResourceManager.GetString("b30ab01a-403f-40aa-a480-d224a1c18d7b", resourceCulture);
            }
        }
        
        internal static string b312b40c_f2d1_4394_8424_604f44e54089 {
            get {
                return ResourceManager.GetString("b312b40c-f2d1-4394-8424-604f44e54089", resourceCulture);
            }
        }
        
        internal static string b31a1b51_f66b_4709_8e8a_36663b40cba5 {
            get {
                return ResourceManager.GetString("b31a1b51-f66b-4709-8e8a-36663b40cba5", resourceCulture);
            }
        }
        
        internal static string b31b53e7_063a_47f2_86e5_9e9083584fd1 {
            get {
                return ResourceManager.GetString("b31b53e7-063a-47f2-86e5-9e9083584fd1", resourceCulture);
            }
        }
        
        internal static string b31bb199_dbfb_440c_b507_42fe18082a07 {
            get {
                return ResourceManager.GetString("b31bb199-dbfb-440c-b507-42fe18082a07", resourceCulture);
            }
        }
        
        internal static string b31c3d01_8b94_43e8_b3fa_7a3a6bb9fc10 {
            get {
                return ResourceManager.GetString("b31c3d01-8b94-43e8-b3fa-7a3a6bb9fc10", resourceCulture);
            }
        }
        
        internal static string b321e1af_45e7_4add_8ed4_ffe9014e7932 {
            get {
                return ResourceManager.GetString("b321e1af-45e7-4add-8ed4-ffe9014e7932", resourceCulture);
            }
        }
        
        internal static string b324b302_ce20_4283_a114_d61e41332801 {
            get {
                return ResourceManager.GetString("b324b302-ce20-4283-a114-d61e41332801", resourceCulture);
            }
        }
        
        internal static string b32872d8_c344_41b1_8d40_d3b47bcf8649 {
            get {
                return ResourceManager.GetString("b32872d8-c344-41b1-8d40-d3b47bcf8649", resourceCulture);
            }
        }
        
        internal static string b32a5753_a8e0_4a8b_863c_c2861e329bc8 {
            get {
                return ResourceManager.GetString("b32a5753-a8e0-4a8b-863c-c2861e329bc8", resourceCulture);
            }
        }
        
        internal static string b3376949_d761_41e4_b574_4514056bf1a3 {
            get {
                return ResourceManager.GetString("b3376949-d761-41e4-b574-4514056bf1a3", resourceCulture);
            }
        }
        
        internal static string b33ad12f_d722_457c_ac57_b8f2be30a701 {
            get {
                return ResourceManager.GetString("b33ad12f-d722-457c-ac57-b8f2be30a701", resourceCulture);
            }
        }
        
        internal static string b33bc78b_6e3f_448a_a811_d81636e1ba81 {
            get {
                return ResourceManager.GetString("b33bc78b-6e3f-448a-a811-d81636e1ba81", resourceCulture);
            }
        }
        
        internal static string b33dcbd0_bf85_465a_81eb_d3acc2ecb6f9 {
            get {
                return ResourceManager.GetString("b33dcbd0-bf85-465a-81eb-d3acc2ecb6f9", resourceCulture);
            }
        }
        
        internal static string b34628fe_65ed_4a09_8d80_0ec188e55f89 {
            get {
                return ResourceManager.GetString("b34628fe-65ed-4a09-8d80-0ec188e55f89", resourceCulture);
            }
        }
        
        internal static string b34ccba2_08e1_4acc_b259_1992244d0182 {
            get {
                return ResourceManager.GetString("b34ccba2-08e1-4acc-b259-1992244d0182", resourceCulture);
            }
        }
        
        internal static string b34dde34_9a97_4fa1_966a_69d3ba3956dc {
            get {
                return ResourceManager.GetString("b34dde34-9a97-4fa1-966a-69d3ba3956dc", resourceCulture);
            }
        }
        
        internal static string b3550edc_c97a_4c65_a98d_6731a407c2bd {
            get {
                return ResourceManager.GetString("b3550edc-c97a-4c65-a98d-6731a407c2bd", resourceCulture);
            }
        }
        
        internal static string b355fe69_d124_4df5_ad85_b001bbb6bbe3 {
            get {
                return ResourceManager.GetString("b355fe69-d124-4df5-ad85-b001bbb6bbe3", resourceCulture);
            }
        }
        
        internal static string b35b0fe3_0dac_4d14_9332_60c33f7bed59 {
            get {
                return ResourceManager.GetString("b35b0fe3-0dac-4d14-9332-60c33f7bed59", resourceCulture);
            }
        }
        
        internal static string b35bbfd3_7269_4963_b897_3fca1dda4815 {
            get {
                return ResourceManager.GetString("b35bbfd3-7269-4963-b897-3fca1dda4815", resourceCulture);
            }
        }
    }
}
