namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string a187ead0_3c57_4280_9c07_4f91c22b7338 {
            get {
                return ResourceManager.GetString("a187ead0-3c57-4280-9c07-4f91c22b7338", resourceCulture);
            }
        }
        
        internal static string a1970c0d_24fa_4b8f_b8c4_64cd1d20aeac {
            get {
                return ResourceManager.GetString("a1970c0d-24fa-4b8f-b8c4-64cd1d20aeac", resourceCulture);
            }
        }
        
        internal static string a19d4f68_75bd_461c_9823_f8d0a8aee5f0 {
            get {
                return ResourceManager.GetString("a19d4f68-75bd-461c-9823-f8d0a8aee5f0", resourceCulture);
            }
        }
        
        internal static string a19d933a_8769_4149_884c_5ced7105c236 {
            get {
                return ResourceManager.GetString("a19d933a-8769-4149-884c-5ced7105c236", resourceCulture);
            }
        }
        
        internal static string a1a4d54a_a6e7_4c42_861b_7b952f0e8d98 {
            get {
                return ResourceManager.GetString("a1a4d54a-a6e7-4c42-861b-7b952f0e8d98", resourceCulture);
            }
        }
        
        internal static string a1b57b34_752d_4625_a5a5_67a8e9e4d87b {
            get {
                return ResourceManager.GetString("a1b57b34-752d-4625-a5a5-67a8e9e4d87b", resourceCulture);
            }
        }
        
        internal static string a1b7cab9_8acb_44e3_a962_73096013fdf6 {
            get {
                return ResourceManager.GetString("a1b7cab9-8acb-44e3-a962-73096013fdf6", resourceCulture);
            }
        }
        
        internal static string a1b8e739_cb65_4aa2_b8f9_c7472abfe188 {
            get {
                return ResourceManager.GetString("a1b8e739-cb65-4aa2-b8f9-c7472abfe188", resourceCulture);
            }
        }
        
        internal static string a1c2abfa_1bf6_49c1_8fa5_32f3f20c2ea6 {
            get {
                return ResourceManager.GetString("a1c2abfa-1bf6-49c1-8fa5-32f3f20c2ea6", resourceCulture);
            }
        }
        
        internal static string a1c2ce4e_67e5_485f_a3e5_126c0eb024fa {
            get {
                return ResourceManager.GetString("a1c2ce4e-67e5-485f-a3e5-126c0eb024fa", resourceCulture);
            }
        }
        
        internal static string a1c7f37a_de8d_44c6_a1ff_1cf6df5116aa {
            get {
                return ResourceManager.GetString("a1c7f37a-de8d-44c6-a1ff-1cf6df5116aa", resourceCulture);
            }
        }
        
        internal static string a1ce69fd_a5de_4853_b8f2_e286b729a442 {
            get {
                return ResourceManager.GetString("a1ce69fd-a5de-4853-b8f2-e286b729a442", resourceCulture);
            }
        }
        
        internal static string a1cebc71_cbf6_4bd2_8d1d_2749fb7de893 {
            get {
                return ResourceManager.GetString("a1cebc71-cbf6-4bd2-8d1d-2749fb7de893", resourceCulture);
            }
        }
        
        internal static string a1d31755_6c20_4150_bbea_282758e72b20 {
            get {
                return ResourceManager.GetString("a1d31755-6c20-4150-bbea-282758e72b20", resourceCulture);
            }
        }
        
        internal static string a1e4fcf5_7816_4b2c_9e15_2c3c8846f3c6 {
            get {
                return ResourceManager.GetString("a1e4fcf5-7816-4b2c-9e15-2c3c8846f3c6", resourceCulture);
            }
        }
        
        internal static string a1f1bdd6_a240_4608_b890_62ff343136d6 {
            get {
                return ResourceManager.GetString("a1f1bdd6-a240-4608-b890-62ff343136d6", resourceCulture);
            }
        }
        
        internal static string a1f3cf6a_84bc_4bd2_9f1b_f0df6ea4bac4 {
            get {
                return ResourceManager.GetString("a1f3cf6a-84bc-4bd2-9f1b-f0df6ea4bac4", resourceCulture);
            }
        }
        
        internal static string a2037aa8_f7aa_4c68_afc2_b10acdb85d13 {
            get {
                return ResourceManager.GetString("a2037aa8-f7aa-4c68-afc2-b10acdb85d13", resourceCulture);
            }
        }
        
        internal static string a2073917_e30d_4388_9395_1d61ca6beae5 {
            get {
                return ResourceManager.GetString("a2073917-e30d-4388-9395-1d61ca6beae5", resourceCulture);
            }
        }
        
        internal static string a214c28a_a549_4731_835c_78d2fb1598d3 {
            get {
                return ResourceManager.GetString("a214c28a-a549-4731-835c-78d2fb1598d3", resourceCulture);
            }
        }
        
        internal static string a2150bee_a270_4741_b608_80587702c582 {
            get {
                return ResourceManager.GetString("a2150bee-a270-4741-b608-80587702c582", resourceCulture);
            }
        }
        
        internal static string a22106c7_0e48_4866_aa69_75705e194cfb {
            get {
                return ResourceManager.GetString("a22106c7-0e48-4866-aa69-75705e194cfb", resourceCulture);
            }
        }
        
        internal static string a22840af_7b87_4873_acaf_acbde4bd881d {
            get {
                return ResourceManager.GetString("a22840af-7b87-4873-acaf-acbde4bd881d", resourceCulture);
            }
        }
        
        internal static string a2325cbf_57d7_488b_9066_28048f5d9766 {
            get {
                return ResourceManager.GetString("a2325cbf-57d7-488b-9066-28048f5d9766", resourceCulture);
            }
        }
        
        internal static string a23478df_c61e_493a_a0d6_468b514c2d45 {
            get {
                return ResourceManager.GetString("a23478df-c61e-493a-a0d6-468b514c2d45", resourceCulture);
            }
        }
        
        internal static string a2357342_4914_4604_b371_cfec2f1aa267 {
            get {
                return ResourceManager.GetString("a2357342-4914-4604-b371-cfec2f1aa267", resourceCulture);
            }
        }
        
        internal static string a2370916_ac9f_4966_84e3_8e12cd305f85 {
            get {
                return ResourceManager.GetString("a2370916-ac9f-4966-84e3-8e12cd305f85", resourceCulture);
            }
        }
        
        internal static string a238e73d_efb1_4401_b98d_954bf2ee617e {
            get {
                return ResourceManager.GetString("a238e73d-efb1-4401-b98d-954bf2ee617e", resourceCulture);
            }
        }
        
        internal static string a247841a_fc86_418f_999c_e2ccc91508b5 {
            get {
                return ResourceManager.GetString("a247841a-fc86-418f-999c-e2ccc91508b5", resourceCulture);
            }
        }
        
        internal static string a24aaff8_08a8_49cc_8ea4_8aea21aa0941 {
            get {
                return ResourceManager.GetString("a24aaff8-08a8-49cc-8ea4-8aea21aa0941", resourceCulture);
            }
        }
        
        internal static string a24c234b_8ce8_419b_9bd4_fd260083d4ff {
            get {
                return ResourceManager.GetString("a24c234b-8ce8-419b-9bd4-fd260083d4ff", resourceCulture);
            }
        }
        
        internal static string a24cadee_3b67_414e_a05c_fd14533994f6 {
            get {
                return ResourceManager.GetString("a24cadee-3b67-414e-a05c-fd14533994f6", resourceCulture);
            }
        }
        
        internal static string a24d0182_dd0e_4320_b905_ad5ed480eb34 {
            get {
                return ResourceManager.GetString("a24d0182-dd0e-4320-b905-ad5ed480eb34", resourceCulture);
            }
        }
        
        internal static string a2658bc0_964a_4ec7_a85b_07a7c0f9901e {
            get {
                return ResourceManager.GetString("a2658bc0-964a-4ec7-a85b-07a7c0f9901e", resourceCulture);
            }
        }
        
        internal static string a2715cfe_5ef6_4d33_bb68_a4c44ec22176 {
            get {
                return ResourceManager.GetString("a2715cfe-5ef6-4d33-bb68-a4c44ec22176", resourceCulture);
            }
        }
        
        internal static string a2768ba0_713a_4b9f_bcfe_7530e4ff3ca0 {
            get {
                return ResourceManager.GetString("a2768ba0-713a-4b9f-bcfe-7530e4ff3ca0", resourceCulture);
            }
        }
        
        internal static string a285dae6_9220_408e_9722_cd242e392027 {
            get {
                return ResourceManager.GetString("a285dae6-9220-408e-9722-cd242e392027", resourceCulture);
            }
        }
        
        internal static string a286250b_f556_4db7_8780_07ead615ab19 {
            get {
                return ResourceManager.GetString("a286250b-f556-4db7-8780-07ead615ab19", resourceCulture);
            }
        }
        
        internal static string a287e38a_8f7a_4d9a_a633_e771c8bcf936 {
            get {
                return ResourceManager.GetString("a287e38a-8f7a-4d9a-a633-e771c8bcf936", resourceCulture);
            }
        }
        
        internal static string a28b9052_0ddc_4841_9eca_5d9c1c7447a2 {
            get {
                return ResourceManager.GetString("a28b9052-0ddc-4841-9eca-5d9c1c7447a2", resourceCulture);
            }
        }
        
        internal static string a28c8a08_8ab4_47a6_8488_56e653539b56 {
            get {
                return ResourceManager.GetString("a28c8a08-8ab4-47a6-8488-56e653539b56", resourceCulture);
            }
        }
        
        internal static string a291b032_d80c_48bb_ab80_a427ff8af4d9 {
            get {
                return ResourceManager.GetString("a291b032-d80c-48bb-ab80-a427ff8af4d9", resourceCulture);
            }
        }
        
        internal static string a29a6792_d177_4758_94d0_c45f8a7f904a {
            get {
                return ResourceManager.GetString("a29a6792-d177-4758-94d0-c45f8a7f904a", resourceCulture);
            }
        }
        
        internal static string a2a5eecb_5f51_478a_84eb_759ad666c624 {
            get {
                return ResourceManager.GetString("a2a5eecb-5f51-478a-84eb-759ad666c624", resourceCulture);
            }
        }
        
        internal static string a2ab7726_004f_4e52_909a_f13560f0a64e {
            get {
                return ResourceManager.GetString("a2ab7726-004f-4e52-909a-f13560f0a64e", resourceCulture);
            }
        }
        
        internal static string a2adc50c_b2d5_4832_bb2d_c8e9596d5105 {
            get {
                return ResourceManager.GetString("a2adc50c-b2d5-4832-bb2d-c8e9596d5105", resourceCulture);
            }
        }
        
        internal static string a2b1e0ca_e7ba_401e_a005_a44b3b62668d {
            get {
                return ResourceManager.GetString("a2b1e0ca-e7ba-401e-a005-a44b3b62668d", resourceCulture);
            }
        }
        
        internal static string a2bc5b5b_9736_4013_a68e_02d3d970faca {
            get {
                return ResourceManager.GetString("a2bc5b5b-9736-4013-a68e-02d3d970faca", resourceCulture);
            }
        }
        
        internal static string a2be881a_cb9d_4fd0_b8de_3363a72526eb {
            get {
                return ResourceManager.GetString("a2be881a-cb9d-4fd0-b8de-3363a72526eb", resourceCulture);
            }
        }
        
        internal static string a2c5ad0f_0cb0_45e0_8987_951017c65dd5 {
            get {
                return ResourceManager.GetString("a2c5ad0f-0cb0-45e0-8987-951017c65dd5", resourceCulture);
            }
        }
        
        internal static string a2ca7994_faf2_4b7f_87ba_00c6b0f173e2 {
            get {
                return ResourceManager.GetString("a2ca7994-faf2-4b7f-87ba-00c6b0f173e2", resourceCulture);
            }
        }
        
        internal static string a2d53278_eb3e_489b_9274_2c353909bc67 {
            get {
                return ResourceManager.GetString("a2d53278-eb3e-489b-9274-2c353909bc67", resourceCulture);
            }
        }
        
        internal static string a2d67a75_d9f5_4e8a_856f_8be4eb799b3d {
            get {
                return ResourceManager.GetString("a2d67a75-d9f5-4e8a-856f-8be4eb799b3d", resourceCulture);
            }
        }
        
        internal static string a2e2604d_7ea4_4be5_aa9b_c18051b413d6 {
            get {
                return ResourceManager.GetString("a2e2604d-7ea4-4be5-aa9b-c18051b413d6", resourceCulture);
            }
        }
        
        internal static string a2ee0dd4_d9ec_4e90_b50b_4267d77f9940 {
            get {
                return ResourceManager.GetString("a2ee0dd4-d9ec-4e90-b50b-4267d77f9940", resourceCulture);
            }
        }
        
        internal static string a2efd6f1_ae6e_4272_8594_bc44faef2ec2 {
            get {
                return ResourceManager.GetString("a2efd6f1-ae6e-4272-8594-bc44faef2ec2", resourceCulture);
            }
        }
        
        internal static string a2f15cf3_490f_4543_a374_8410c4083c27 {
            get {
                return ResourceManager.GetString("a2f15cf3-490f-4543-a374-8410c4083c27", resourceCulture);
            }
        }
        
        internal static string a304964c_568f_4f3f_9ef0_c2741bcbea47 {
            get {
                return ResourceManager.GetString("a304964c-568f-4f3f-9ef0-c2741bcbea47", resourceCulture);
            }
        }
        
        internal static string a30cc6a8_a404_4415_b4a7_280dfa242934 {
            get {
                return ResourceManager.GetString("a30cc6a8-a404-4415-b4a7-280dfa242934", resourceCulture);
            }
        }
        
        internal static string a30e6bd1_cd91_44c5_b97f_5d182a99f63d {
            get {
                return ResourceManager.GetString("a30e6bd1-cd91-44c5-b97f-5d182a99f63d", resourceCulture);
            }
        }
        
        internal static string a3129d1f_5b43_4bd2_8c6d_355284bac9cb {
            get {
                return ResourceManager.GetString("a3129d1f-5b43-4bd2-8c6d-355284bac9cb", resourceCulture);
            }
        }
        
        internal static string a3149a70_ae45_4dc4_8640_ddcbf0abe036 {
            get {
                return ResourceManager.GetString("a3149a70-ae45-4dc4-8640-ddcbf0abe036", resourceCulture);
            }
        }
        
        internal static string a31f89a0_a604_4c89_90e4_b2389d505fad {
            get {
                return ResourceManager.GetString("a31f89a0-a604-4c89-90e4-b2389d505fad", resourceCulture);
            }
        }
        
        internal static string a32081cc_2b1f_44be_884e_01a49cfacb94 {
            get {
                return ResourceManager.GetString("a32081cc-2b1f-44be-884e-01a49cfacb94", resourceCulture);
            }
        }
        
        internal static string a32687a7_54d5_45f6_988d_93aa78d7ecdf {
            get {
                return ResourceManager.GetString("a32687a7-54d5-45f6-988d-93aa78d7ecdf", resourceCulture);
            }
        }
        
        internal static string a3283f15_9e36_4d6c_b532_be9a56511f6c {
            get {
                return ResourceManager.GetString("a3283f15-9e36-4d6c-b532-be9a56511f6c", resourceCulture);
            }
        }
        
        internal static string a32adbd6_9912_4998_9762_47300b17a5a4 {
            get {
                return ResourceManager.GetString("a32adbd6-9912-4998-9762-47300b17a5a4", resourceCulture);
            }
        }
        
        internal static string a32d31f8_de86_472c_8187_6667625de7ed {
            get {
                return ResourceManager.GetString("a32d31f8-de86-472c-8187-6667625de7ed", resourceCulture);
            }
        }
        
        internal static string a32f104f_f628_47ab_9f7a_af8d932d4a94 {
            get {
                return ResourceManager.GetString("a32f104f-f628-47ab-9f7a-af8d932d4a94", resourceCulture);
            }
        }
        
        internal static string a330a8fa_89b0_4136_ac19_f7b35a1fb71f {
            get {
                return ResourceManager.GetString("a330a8fa-89b0-4136-ac19-f7b35a1fb71f", resourceCulture);
            }
        }
        
        internal static string a3315ae4_9fdc_4518_87fd_a4df93a91624 {
            get {
                return ResourceManager.GetString("a3315ae4-9fdc-4518-87fd-a4df93a91624", resourceCulture);
            }
        }
        
        internal static string a3388121_7eab_4f3c_8e0f_6b91a7f4199b {
            get {
                return ResourceManager.GetString("a3388121-7eab-4f3c-8e0f-6b91a7f4199b", resourceCulture);
            }
        }
        
        internal static string a339b19a_8f50_41ad_b58b_c6c3b6a6a669 {
            get {
                return ResourceManager.GetString("a339b19a-8f50-41ad-b58b-c6c3b6a6a669", resourceCulture);
            }
        }
        
        internal static string a33ee145_32a1_4b1c_af8e_fb98faa3c08c {
            get {
                return ResourceManager.GetString("a33ee145-32a1-4b1c-af8e-fb98faa3c08c", resourceCulture);
            }
        }
        
        internal static string a34d7484_a8b7_48ee_afff_f0f0774180ad {
            get {
                return ResourceManager.GetString("a34d7484-a8b7-48ee-afff-f0f0774180ad", resourceCulture);
            }
        }
        
        internal static string a3531b78_79e6_4747_a217_9aefd339e8e2 {
            get {
                return ResourceManager.GetString("a3531b78-79e6-4747-a217-9aefd339e8e2", resourceCulture);
            }
        }
        
        internal static string a36153d4_46c3_4117_bb8f_434f20c14af0 {
            get {
                return ResourceManager.GetString("a36153d4-46c3-4117-bb8f-434f20c14af0", resourceCulture);
            }
        }
        
        internal static string a3675fc1_ad29_4804_bc43_72e1b0a5baaa {
            get {
                return ResourceManager.GetString("a3675fc1-ad29-4804-bc43-72e1b0a5baaa", resourceCulture);
            }
        }
        
        internal static string a3709ae5_ad3d_4b39_a462_461a6882fc78 {
            get {
                return ResourceManager.GetString("a3709ae5-ad3d-4b39-a462-461a6882fc78", resourceCulture);
            }
        }
        
        internal static string a3743c4d_0f45_49e9_a60e_cbe13a5fab04 {
            get {
                return ResourceManager.GetString("a3743c4d-0f45-49e9-a60e-cbe13a5fab04", resourceCulture);
            }
        }
        
        internal static string a376b4a6_c969_41eb_adc5_c81c4013be6d {
            get {
                return ResourceManager.GetString("a376b4a6-c969-41eb-adc5-c81c4013be6d", resourceCulture);
            }
        }
        
        internal static string a38074da_1f69_4c13_87f0_051eeb97a33e {
            get {
                return ResourceManager.GetString("a38074da-1f69-4c13-87f0-051eeb97a33e", resourceCulture);
            }
        }
        
        internal static string a38c0d0a_9d7a_4588_abac_64ae352476ad {
            get {
                return ResourceManager.GetString("a38c0d0a-9d7a-4588-abac-64ae352476ad", resourceCulture);
            }
        }
        
        internal static string a38da1b5_b84f_4739_9591_5cccefbaeb9f {
            get {
                return ResourceManager.GetString("a38da1b5-b84f-4739-9591-5cccefbaeb9f", resourceCulture);
            }
        }
        
        internal static string a394d9ee_7f34_4fad_b505_b58174eb3fed {
            get {
                return ResourceManager.GetString("a394d9ee-7f34-4fad-b505-b58174eb3fed", resourceCulture);
            }
        }
        
        internal static string a39d1fa1_015a_4edd_bc61_0e858c1eb53e {
            get {
                return ResourceManager.GetString("a39d1fa1-015a-4edd-bc61-0e858c1eb53e", resourceCulture);
            }
        }
        
        internal static string a3a30718_2105_4abc_96b3_b478beb7c60b {
            get {
                return ResourceManager.GetString("a3a30718-2105-4abc-96b3-b478beb7c60b", resourceCulture);
            }
        }
        
        internal static string a3aaf15c_4ff1_4099_b23b_559bbb2ab8c3 {
            get {
                return ResourceManager.GetString("a3aaf15c-4ff1-4099-b23b-559bbb2ab8c3", resourceCulture);
            }
        }
        
        internal static string a3bf9afe_0d2f_4bee_b576_1eb001075941 {
            get {
                return ResourceManager.GetString("a3bf9afe-0d2f-4bee-b576-1eb001075941", resourceCulture);
            }
        }
        
        internal static string a3c5290b_2e45_4cd3_8111_a20c62de783f {
            get {
                return ResourceManager.GetString("a3c5290b-2e45-4cd3-8111-a20c62de783f", resourceCulture);
            }
        }
        
        internal static string a3d533d0_7e14_43ab_8b58_e7b91ca9d857 {
            get {
                return ResourceManager.GetString("a3d533d0-7e14-43ab-8b58-e7b91ca9d857", resourceCulture);
            }
        }
        
        internal static string a3de038e_e270_464d_b868_6d426e46e2e3 {
            get {
                return ResourceManager.GetString("a3de038e-e270-464d-b868-6d426e46e2e3", resourceCulture);
            }
        }
        
        internal static string a3e8cb10_001c_4770_a8b4_6896184828d7 {
            get {
                return ResourceManager.GetString("a3e8cb10-001c-4770-a8b4-6896184828d7", resourceCulture);
            }
        }
        
        internal static string a3eac2a6_067b_4417_9aa6_104e59e8f1ac {
            get {
                return ResourceManager.GetString("a3eac2a6-067b-4417-9aa6-104e59e8f1ac", resourceCulture);
            }
        }
        
        internal static string a3ece9bc_f516_48b3_bfad_1001f1716817 {
            get {
                return ResourceManager.GetString("a3ece9bc-f516-48b3-bfad-1001f1716817", resourceCulture);
            }
        }
        
        internal static string a3ee1d2e_e680_49de_a8ec_3fea87f42488 {
            get {
                return ResourceManager.GetString("a3ee1d2e-e680-49de-a8ec-3fea87f42488", resourceCulture);
            }
        }
        
        internal static string a3f0d042_417c_4d7e_9206_a5459bd54533 {
            get {
                return ResourceManager.GetString("a3f0d042-417c-4d7e-9206-a5459bd54533", resourceCulture);
            }
        }
        
        internal static string a3f11261_a5d7_4b61_8c5e_d9d2aab9d97e {
            get {
                return ResourceManager.GetString("a3f11261-a5d7-4b61-8c5e-d9d2aab9d97e", resourceCulture);
            }
        }
        
        internal static string a42dcfe6_fd81_4f72_b547_9e54b6c816f0 {
            get {
                return ResourceManager.GetString("a42dcfe6-fd81-4f72-b547-9e54b6c816f0", resourceCulture);
            }
        }
        
        internal static string a439db7e_7745_44ce_a288_5f94f503fcfd {
            get {
                return ResourceManager.GetString("a439db7e-7745-44ce-a288-5f94f503fcfd", resourceCulture);
            }
        }
        
        internal static string a43ade11_f187_4909_b3f0_f7b1ed34618e {
            get {
                return ResourceManager.GetString("a43ade11-f187-4909-b3f0-f7b1ed34618e", resourceCulture);
            }
        }
        
        internal static string a43b9259_0d11_44e6_9e39_be0727204166 {
            get {
                return ResourceManager.GetString("a43b9259-0d11-44e6-9e39-be0727204166", resourceCulture);
            }
        }
        
        internal static string a44bd5db_7568_4f5f_b2ef_d014b5de60f4 {
            get {
                return ResourceManager.GetString("a44bd5db-7568-4f5f-b2ef-d014b5de60f4", resourceCulture);
            }
        }
        
        internal static string a452b691_eaa2_4309_a8b2_84549509885f {
            get {
                return ResourceManager.GetString("a452b691-eaa2-4309-a8b2-84549509885f", resourceCulture);
            }
        }
        
        internal static string a46215a2_be56_4eb7_b7ad_b503b9456e0a {
            get {
                return ResourceManager.GetString("a46215a2-be56-4eb7-b7ad-b503b9456e0a", resourceCulture);
            }
        }
        
        internal static string a4628071_f2a4_4ea0_ab4d_1d56d4ad203b {
            get {
                return ResourceManager.GetString("a4628071-f2a4-4ea0-ab4d-1d56d4ad203b", resourceCulture);
            }
        }
        
        internal static string a46d8195_3421_46fb_a92b_b1c3f602b4d5 {
            get {
                return ResourceManager.GetString("a46d8195-3421-46fb-a92b-b1c3f602b4d5", resourceCulture);
            }
        }
        
        internal static string a4700698_8e12_4ee3_91e8_bee5ef324ffa {
            get {
                return ResourceManager.GetString("a4700698-8e12-4ee3-91e8-bee5ef324ffa", resourceCulture);
            }
        }
        
        internal static string a473fe38_afa6_4e95_a698_2cb75554798c {
            get {
                return ResourceManager.GetString("a473fe38-afa6-4e95-a698-2cb75554798c", resourceCulture);
            }
        }
        
        internal static string a474ae5a_5dd1_410a_9148_5d5105afe03f {
            get {
                return ResourceManager.GetString("a474ae5a-5dd1-410a-9148-5d5105afe03f", resourceCulture);
            }
        }
        
        internal static string a48ee0fb_8dba_4e09_8f83_bbd8aa94fe0a {
            get {
                return ResourceManager.GetString("a48ee0fb-8dba-4e09-8f83-bbd8aa94fe0a", resourceCulture);
            }
        }
        
        internal static string a48fa9ff_d349_4698_b373_577a0be543e8 {
            get {
                return ResourceManager.GetString("a48fa9ff-d349-4698-b373-577a0be543e8", resourceCulture);
            }
        }
        
        internal static string a48fe955_6f81_4a03_b9a6_1d04b1b94110 {
            get {
                return ResourceManager.GetString("a48fe955-6f81-4a03-b9a6-1d04b1b94110", resourceCulture);
            }
        }
        
        internal static string a4aa526c_0f4a_4563_a471_7324e91051d6 {
            get {
                return ResourceManager.GetString("a4aa526c-0f4a-4563-a471-7324e91051d6", resourceCulture);
            }
        }
        
        internal static string a4aa5b44_aea7_431c_9c72_1273a2d29b3b {
            get {
                return ResourceManager.GetString("a4aa5b44-aea7-431c-9c72-1273a2d29b3b", resourceCulture);
            }
        }
        
        internal static string a4ade540_4c75_4bca_89a7_042d0c7887c5 {
            get {
                return ResourceManager.GetString("a4ade540-4c75-4bca-89a7-042d0c7887c5", resourceCulture);
            }
        }
        
        internal static string a4b1f29c_0f22_4b47_a36f_b9f863255c84 {
            get {
                return ResourceManager.GetString("a4b1f29c-0f22-4b47-a36f-b9f863255c84", resourceCulture);
            }
        }
        
        internal static string a4babcb8_3c52_4e98_a0a8_21c52c6abb2a {
            get {
                return ResourceManager.GetString("a4babcb8-3c52-4e98-a0a8-21c52c6abb2a", resourceCulture);
            }
        }
        
        internal static string a4cbbc10_d1af_4966_9ba0_3331ce5ff088 {
            get {
                return ResourceManager.GetString("a4cbbc10-d1af-4966-9ba0-3331ce5ff088", resourceCulture);
            }
        }
        
        internal static string a4cd959d_b719_4cb4_bbb1_e035422cb589 {
            get {
                return ResourceManager.GetString("a4cd959d-b719-4cb4-bbb1-e035422cb589", resourceCulture);
            }
        }
        
        internal static string a4daf175_a4e5_4fc3_8148_27c7a3d5720e {
            get {
                return ResourceManager.GetString("a4daf175-a4e5-4fc3-8148-27c7a3d5720e", resourceCulture);
            }
        }
        
        internal static string a4e50cbf_118a_4d09_b69d_9e504a3aea17 {
            get {
                return ResourceManager.GetString("a4e50cbf-118a-4d09-b69d-9e504a3aea17", resourceCulture);
            }
        }
        
        internal static string a4e836ba_6ac3_4bf6_8028_91a8f6f7b17b {
            get {
                return ResourceManager.GetString("a4e836ba-6ac3-4bf6-8028-91a8f6f7b17b", resourceCulture);
            }
        }
        
        internal static string a4ef2f09_9c3e_4e16_be3c_29722c0dd6d1 {
            get {
                return ResourceManager.GetString("a4ef2f09-9c3e-4e16-be3c-29722c0dd6d1", resourceCulture);
            }
        }
        
        internal static string a4f63427_3990_468e_9a06_176ad74c7790 {
            get {
                return ResourceManager.GetString("a4f63427-3990-468e-9a06-176ad74c7790", resourceCulture);
            }
        }
        
        internal static string a4f6730a_661e_4f92_bfc7_9c6a5644e6c4 {
            get {
                return ResourceManager.GetString("a4f6730a-661e-4f92-bfc7-9c6a5644e6c4", resourceCulture);
            }
        }
        
        internal static string a4f76c84_dbde_4738_940c_d7ae22433c6f {
            get {
                return ResourceManager.GetString("a4f76c84-dbde-4738-940c-d7ae22433c6f", resourceCulture);
            }
        }
        
        internal static string a513314e_b4a0_432f_9e00_e7a7230fc5cf {
            get {
                return ResourceManager.GetString("a513314e-b4a0-432f-9e00-e7a7230fc5cf", resourceCulture);
            }
        }
        
        internal static string a514eefa_e45f_4d2e_8789_bfc2a0da4c8c {
            get {
                return ResourceManager.GetString("a514eefa-e45f-4d2e-8789-bfc2a0da4c8c", resourceCulture);
            }
        }
        
        internal static string a5215321_66fb_40e6_a372_876cace56c8b {
            get {
                return ResourceManager.GetString("a5215321-66fb-40e6-a372-876cace56c8b", resourceCulture);
            }
        }
        
        internal static string a52254e6_5987_4362_a428_434bc8479a65 {
            get {
                return ResourceManager.GetString("a52254e6-5987-4362-a428-434bc8479a65", resourceCulture);
            }
        }
        
        internal static string a524067a_1e5f_45ab_9a44_d8a666e8fb69 {
            get {
                return ResourceManager.GetString("a524067a-1e5f-45ab-9a44-d8a666e8fb69", resourceCulture);
            }
        }
        
        internal static string a5248fbc_a9c1_4b5a_81d5_ac4ab53e022d {
            get {
                return ResourceManager.GetString("a5248fbc-a9c1-4b5a-81d5-ac4ab53e022d", resourceCulture);
            }
        }
        
        internal static string a532b627_d6dc_40f7_8103_c609e643b0ab {
            get {
                return ResourceManager.GetString("a532b627-d6dc-40f7-8103-c609e643b0ab", resourceCulture);
            }
        }
        
        internal static string a53703b0_a3b8_41ce_a286_c9558defa66a {
            get {
                return ResourceManager.GetString("a53703b0-a3b8-41ce-a286-c9558defa66a", resourceCulture);
            }
        }
        
        internal static string a537bd87_7457_47c5_b8a2_5f24e6750a0e {
            get {
                return ResourceManager.GetString("a537bd87-7457-47c5-b8a2-5f24e6750a0e", resourceCulture);
            }
        }
        
        internal static string a5410ae8_365c_41f2_bf36_4bb9dd175a37 {
            get {
                return ResourceManager.GetString("a5410ae8-365c-41f2-bf36-4bb9dd175a37", resourceCulture);
            }
        }
        
        internal static string a545ed48_a63d_45e0_a4d6_a00678c91a2b {
            get {
                return ResourceManager.GetString("a545ed48-a63d-45e0-a4d6-a00678c91a2b", resourceCulture);
            }
        }
        
        internal static string a54627dc_d567_403b_8b33_d54b6a22aa9d {
            get {
                return ResourceManager.GetString("a54627dc-d567-403b-8b33-d54b6a22aa9d", resourceCulture);
            }
        }
        
        internal static string a5548c72_439f_4302_b90c_dcbd6407a486 {
            get {
                return ResourceManager.GetString("a5548c72-439f-4302-b90c-dcbd6407a486", resourceCulture);
            }
        }
        
        internal static string a563e770_b88b_432c_af9a_27c0e2ccaaa8 {
            get {
                return ResourceManager.GetString("a563e770-b88b-432c-af9a-27c0e2ccaaa8", resourceCulture);
            }
        }
        
        internal static string a576e816_9238_4329_bc67_41773ee369a1 {
            get {
                return ResourceManager.GetString("a576e816-9238-4329-bc67-41773ee369a1", resourceCulture);
            }
        }
    }
}
