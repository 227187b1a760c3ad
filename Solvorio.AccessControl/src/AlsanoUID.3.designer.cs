namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _06731f77_f59d_4f71_a15a_15416fd99a07 {
            get {
                return ResourceManager.GetString("06731f77-f59d-4f71-a15a-15416fd99a07", resourceCulture);
            }
        }
        
        internal static string _0674de3c_1caf_4fe1_a92d_c8f9fa62b5a2 {
            get {
                return ResourceManager.GetString("0674de3c-1caf-4fe1-a92d-c8f9fa62b5a2", resourceCulture);
            }
        }
        
        internal static string _0679a6bd_8da9_4ba7_9f1b_19b8a9bda3a4 {
            get {
                return ResourceManager.GetString("0679a6bd-8da9-4ba7-9f1b-19b8a9bda3a4", resourceCulture);
            }
        }
        
        internal static string _06811657_25a5_4e29_a46b_2cc1319c1699 {
            get {
                return ResourceManager.GetString("06811657-25a5-4e29-a46b-2cc1319c1699", resourceCulture);
            }
        }
        
        internal static string _0681b078_2470_433a_9f40_a712b920c1a8 {
            get {
                return ResourceManager.GetString("0681b078-2470-433a-9f40-a712b920c1a8", resourceCulture);
            }
        }
        
        internal static string _068702c0_a9cd_482d_833c_f133b8596f1d {
            get {
                return ResourceManager.GetString("068702c0-a9cd-482d-833c-f133b8596f1d", resourceCulture);
            }
        }
        
        internal static string _06990eba_ddb0_4051_b9e7_b48c4151eacf {
            get {
                return ResourceManager.GetString("06990eba-ddb0-4051-b9e7-b48c4151eacf", resourceCulture);
            }
        }
        
        internal static string _069a5de9_5776_4452_ac6b_1319d15c136d {
            get {
                return ResourceManager.GetString("069a5de9-5776-4452-ac6b-1319d15c136d", resourceCulture);
            }
        }
        
        internal static string _06bd3b37_bf7a_4e76_ad5c_e615117d1ad4 {
            get {
                return ResourceManager.GetString("06bd3b37-bf7a-4e76-ad5c-e615117d1ad4", resourceCulture);
            }
        }
        
        internal static string _06d3da81_1946_4afd_aef5_296e83e92733 {
            get {
                return ResourceManager.GetString("06d3da81-1946-4afd-aef5-296e83e92733", resourceCulture);
            }
        }
        
        internal static string _06db8569_3529_4795_b507_daad7f359212 {
            get {
                return ResourceManager.GetString("06db8569-3529-4795-b507-daad7f359212", resourceCulture);
            }
        }
        
        internal static string _06dbd8e2_a6dc_4a64_a08c_46714a0b0111 {
            get {
                return ResourceManager.GetString("06dbd8e2-a6dc-4a64-a08c-46714a0b0111", resourceCulture);
            }
        }
        
        internal static string _06e06362_d429_4e31_bc4b_3e061aca99a5 {
            get {
                return ResourceManager.GetString("06e06362-d429-4e31-bc4b-3e061aca99a5", resourceCulture);
            }
        }
        
        internal static string _06e066f0_093c_41df_9396_7ba1f36c5eb7 {
            get {
                return ResourceManager.GetString("06e066f0-093c-41df-9396-7ba1f36c5eb7", resourceCulture);
            }
        }
        
        internal static string _06eeb8a5_ce87_48e5_9c52_9e159282dcf2 {
            get {
                return ResourceManager.GetString("06eeb8a5-ce87-48e5-9c52-9e159282dcf2", resourceCulture);
            }
        }
        
        internal static string _06f37db5_8dde_4e48_a392_80916fdb19fd {
            get {
                return ResourceManager.GetString("06f37db5-8dde-4e48-a392-80916fdb19fd", resourceCulture);
            }
        }
        
        internal static string _06f5fd35_c3b5_40ce_9d9a_25843dcf3848 {
            get {
                return ResourceManager.GetString("06f5fd35-c3b5-40ce-9d9a-25843dcf3848", resourceCulture);
            }
        }
        
        internal static string _06f67e06_18bc_44ee_bcea_c1dc949f0db3 {
            get {
                return ResourceManager.GetString("06f67e06-18bc-44ee-bcea-c1dc949f0db3", resourceCulture);
            }
        }
        
        internal static string _06fc1c0d_b56e_405e_aba5_99603853e16b {
            get {
                return ResourceManager.GetString("06fc1c0d-b56e-405e-aba5-99603853e16b", resourceCulture);
            }
        }
        
        internal static string _07052a7b_b46b_43c9_8878_087c111c8ff7 {
            get {
                return ResourceManager.GetString("07052a7b-b46b-43c9-8878-087c111c8ff7", resourceCulture);
            }
        }
        
        internal static string _070c2697_4ec5_4f81_8bc3_27ba051fca53 {
            get {
                return ResourceManager.GetString("070c2697-4ec5-4f81-8bc3-27ba051fca53", resourceCulture);
            }
        }
        
        internal static string _07103655_22bf_42db_b128_c14bc2915727 {
            get {
                return ResourceManager.GetString("07103655-22bf-42db-b128-c14bc2915727", resourceCulture);
            }
        }
        
        internal static string _07195127_10cf_41fb_9497_cd9e69ae34b5 {
            get {
                return ResourceManager.GetString("07195127-10cf-41fb-9497-cd9e69ae34b5", resourceCulture);
            }
        }
        
        internal static string _0724ea72_4044_49ec_a8e2_46c4c8347967 {
            get {
                return ResourceManager.GetString("0724ea72-4044-49ec-a8e2-46c4c8347967", resourceCulture);
            }
        }
        
        internal static string _072e75fa_4aed_40ce_8dba_c026353a0672 {
            get {
                return ResourceManager.GetString("072e75fa-4aed-40ce-8dba-c026353a0672", resourceCulture);
            }
        }
        
        internal static string _072f4759_f4ad_4319_b773_da3dcb84136a {
            get {
                return ResourceManager.GetString("072f4759-f4ad-4319-b773-da3dcb84136a", resourceCulture);
            }
        }
        
        internal static string _0736b0b9_4be5_481e_aa1f_1c8846df51f2 {
            get {
                return ResourceManager.GetString("0736b0b9-4be5-481e-aa1f-1c8846df51f2", resourceCulture);
            }
        }
        
        internal static string _074183b1_2f7f_4f03_9e01_2bd3773e8f58 {
            get {
                return ResourceManager.GetString("074183b1-2f7f-4f03-9e01-2bd3773e8f58", resourceCulture);
            }
        }
        
        internal static string _07459a51_7177_476f_aad9_0d0bfdf10a56 {
            get {
                return ResourceManager.GetString("07459a51-7177-476f-aad9-0d0bfdf10a56", resourceCulture);
            }
        }
        
        internal static string _07481e28_3bc9_4efd_973b_3c6cb6c0b5dd {
            get {
                return ResourceManager.GetString("07481e28-3bc9-4efd-973b-3c6cb6c0b5dd", resourceCulture);
            }
        }
        
        internal static string _075252f8_a3ec_439b_8fcc_5b33d10107a6 {
            get {
                return ResourceManager.GetString("075252f8-a3ec-439b-8fcc-5b33d10107a6", resourceCulture);
            }
        }
        
        internal static string _0753c50b_fa09_4a0f_8ed6_0e00abd965f8 {
            get {
                return ResourceManager.GetString("0753c50b-fa09-4a0f-8ed6-0e00abd965f8", resourceCulture);
            }
        }
        
        internal static string _0756e1b3_fd92_4518_bb6b_18853d251e01 {
            get {
                return ResourceManager.GetString("0756e1b3-fd92-4518-bb6b-18853d251e01", resourceCulture);
            }
        }
        
        internal static string _075dcc66_2989_4862_9386_d13d536a7bad {
            get {
                return ResourceManager.GetString("075dcc66-2989-4862-9386-d13d536a7bad", resourceCulture);
            }
        }
        
        internal static string _07610118_78bb_4ca8_a524_5d41af2c090c {
            get {
                return ResourceManager.GetString("07610118-78bb-4ca8-a524-5d41af2c090c", resourceCulture);
            }
        }
        
        internal static string _0763047b_a6c5_4d7e_93fd_bd4f64f6d2af {
            get {
                return ResourceManager.GetString("0763047b-a6c5-4d7e-93fd-bd4f64f6d2af", resourceCulture);
            }
        }
        
        internal static string _0766c5dc_0737_4e75_b024_6498aaf3c957 {
            get {
                return ResourceManager.GetString("0766c5dc-0737-4e75-b024-6498aaf3c957", resourceCulture);
            }
        }
        
        internal static string _07693049_0fa3_4760_a14e_862ea9ff2439 {
            get {
                return ResourceManager.GetString("07693049-0fa3-4760-a14e-862ea9ff2439", resourceCulture);
            }
        }
        
        internal static string _076bc12f_00d2_4995_b9a0_8182911bb60c {
            get {
                return ResourceManager.GetString("076bc12f-00d2-4995-b9a0-8182911bb60c", resourceCulture);
            }
        }
        
        internal static string _076d259e_eb94_4cc3_9534_d09d754ff2a7 {
            get {
                return ResourceManager.GetString("076d259e-eb94-4cc3-9534-d09d754ff2a7", resourceCulture);
            }
        }
        
        internal static string _0771ca55_d9b0_4391_8c57_22188544adbb {
            get {
                return ResourceManager.GetString("0771ca55-d9b0-4391-8c57-22188544adbb", resourceCulture);
            }
        }
        
        internal static string _078298f3_095e_4a32_8287_84936f410ec8 {
            get {
                return ResourceManager.GetString("078298f3-095e-4a32-8287-84936f410ec8", resourceCulture);
            }
        }
        
        internal static string _07858390_7568_4214_b65a_f08edec9e14d {
            get {
                return ResourceManager.GetString("07858390-7568-4214-b65a-f08edec9e14d", resourceCulture);
            }
        }
        
        internal static string _0786bf83_af5a_4205_bbfc_71aa17438204 {
            get {
                return ResourceManager.GetString("0786bf83-af5a-4205-bbfc-71aa17438204", resourceCulture);
            }
        }
        
        internal static string _078895c1_e8cb_4261_82a8_7e4fcc5ad166 {
            get {
                return ResourceManager.GetString("078895c1-e8cb-4261-82a8-7e4fcc5ad166", resourceCulture);
            }
        }
        
        internal static string _078c95ad_3741_4b9a_8327_7af5e938e1fa {
            get {
                return ResourceManager.GetString("078c95ad-3741-4b9a-8327-7af5e938e1fa", resourceCulture);
            }
        }
        
        internal static string _079cbd65_65e5_40a7_a4fe_408135ad0dbe {
            get {
                return ResourceManager.GetString("079cbd65-65e5-40a7-a4fe-408135ad0dbe", resourceCulture);
            }
        }
        
        internal static string _07a3ca3f_2368_481f_892e_e39983803a53 {
            get {
                return ResourceManager.GetString("07a3ca3f-2368-481f-892e-e39983803a53", resourceCulture);
            }
        }
        
        internal static string _07a601e8_3cc3_465c_815c_4b9ae8b145f6 {
            get {
                return ResourceManager.GetString("07a601e8-3cc3-465c-815c-4b9ae8b145f6", resourceCulture);
            }
        }
        
        internal static string _07a8de27_5491_4345_a988_d5bb1c68200e {
            get {
                return ResourceManager.GetString("07a8de27-5491-4345-a988-d5bb1c68200e", resourceCulture);
            }
        }
        
        internal static string _07afaf0b_77ed_47fb_8367_8ade6cb7dc30 {
            get {
                return ResourceManager.GetString("07afaf0b-77ed-47fb-8367-8ade6cb7dc30", resourceCulture);
            }
        }
        
        internal static string _07bb5ff2_7232_411d_a1a8_5ed9cf9e20c3 {
            get {
                return ResourceManager.GetString("07bb5ff2-7232-411d-a1a8-5ed9cf9e20c3", resourceCulture);
            }
        }
        
        internal static string _07c1d1c7_6b2d_43ba_9f44_ee558344994d {
            get {
                return ResourceManager.GetString("07c1d1c7-6b2d-43ba-9f44-ee558344994d", resourceCulture);
            }
        }
        
        internal static string _07c75c1c_004f_43ea_b829_4fffc3287083 {
            get {
                return ResourceManager.GetString("07c75c1c-004f-43ea-b829-4fffc3287083", resourceCulture);
            }
        }
        
        internal static string _07d72d47_ed2f_414a_844c_a7f5c848d01d {
            get {
                return ResourceManager.GetString("07d72d47-ed2f-414a-844c-a7f5c848d01d", resourceCulture);
            }
        }
        
        internal static string _07d8a4e8_d781_4ad0_8730_4a1d61ec42fe {
            get {
                return ResourceManager.GetString("07d8a4e8-d781-4ad0-8730-4a1d61ec42fe", resourceCulture);
            }
        }
        
        internal static string _07d8ab6c_d257_4e16_bba9_2c4081d51fcf {
            get {
                return ResourceManager.GetString("07d8ab6c-d257-4e16-bba9-2c4081d51fcf", resourceCulture);
            }
        }
        
        internal static string _07df83fa_8f1a_4e4d_bd9b_9d0de9bae6e9 {
            get {
                return ResourceManager.GetString("07df83fa-8f1a-4e4d-bd9b-9d0de9bae6e9", resourceCulture);
            }
        }
        
        internal static string _07e159f5_c309_4fe9_b40f_69bdfa011e7c {
            get {
                return ResourceManager.GetString("07e159f5-c309-4fe9-b40f-69bdfa011e7c", resourceCulture);
            }
        }
        
        internal static string _07e4ef25_01d7_473d_8304_da6cef3bfa40 {
            get {
                return ResourceManager.GetString("07e4ef25-01d7-473d-8304-da6cef3bfa40", resourceCulture);
            }
        }
        
        internal static string _07f23176_6425_4806_90f2_321558a536da {
            get {
                return ResourceManager.GetString("07f23176-6425-4806-90f2-321558a536da", resourceCulture);
            }
        }
        
        internal static string _080c284c_f06a_4d58_bf0a_9d9559e9f3b9 {
            get {
                return ResourceManager.GetString("080c284c-f06a-4d58-bf0a-9d9559e9f3b9", resourceCulture);
            }
        }
        
        internal static string _0816a8f1_d7ca_472d_bc27_8812a04bbd69 {
            get {
                return ResourceManager.GetString("0816a8f1-d7ca-472d-bc27-8812a04bbd69", resourceCulture);
            }
        }
        
        internal static string _081c0551_c058_44d6_8162_fdc0ad6e2a34 {
            get {
                return ResourceManager.GetString("081c0551-c058-44d6-8162-fdc0ad6e2a34", resourceCulture);
            }
        }
        
        internal static string _081cbe26_36d2_40d4_804b_788cd40fb472 {
            get {
                return ResourceManager.GetString("081cbe26-36d2-40d4-804b-788cd40fb472", resourceCulture);
            }
        }
        
        internal static string _081cd761_2907_42a4_89cc_6ab9283b3dc7 {
            get {
                return ResourceManager.GetString("081cd761-2907-42a4-89cc-6ab9283b3dc7", resourceCulture);
            }
        }
        
        internal static string _081ffd72_51f6_4b09_96b5_818e7d7bdc41 {
            get {
                return ResourceManager.GetString("081ffd72-51f6-4b09-96b5-818e7d7bdc41", resourceCulture);
            }
        }
        
        internal static string _08238e8b_b402_444b_9e8d_665fbc6379ee {
            get {
                return ResourceManager.GetString("08238e8b-b402-444b-9e8d-665fbc6379ee", resourceCulture);
            }
        }
        
        internal static string _0832ddb6_021d_480b_babb_d3e55c4f241f {
            get {
                return ResourceManager.GetString("0832ddb6-021d-480b-babb-d3e55c4f241f", resourceCulture);
            }
        }
        
        internal static string _0833cb1f_4903_4ad6_9679_bd7896a2da8d {
            get {
                return ResourceManager.GetString("0833cb1f-4903-4ad6-9679-bd7896a2da8d", resourceCulture);
            }
        }
        
        internal static string _083c4898_709d_493f_9aba_da7139bf2000 {
            get {
                return ResourceManager.GetString("083c4898-709d-493f-9aba-da7139bf2000", resourceCulture);
            }
        }
        
        internal static string _08453aa0_9fd8_45b1_bb99_289c7a6e51e5 {
            get {
                return ResourceManager.GetString("08453aa0-9fd8-45b1-bb99-289c7a6e51e5", resourceCulture);
            }
        }
        
        internal static string _085bcbc5_1462_420c_9e58_7248dc6786dd {
            get {
                return ResourceManager.GetString("085bcbc5-1462-420c-9e58-7248dc6786dd", resourceCulture);
            }
        }
        
        internal static string _085e681b_aaf5_4ac2_947d_1c52d5390c76 {
            get {
                return ResourceManager.GetString("085e681b-aaf5-4ac2-947d-1c52d5390c76", resourceCulture);
            }
        }
        
        internal static string _0862c422_a7b0_4327_b2b7_70880db58314 {
            get {
                return ResourceManager.GetString("0862c422-a7b0-4327-b2b7-70880db58314", resourceCulture);
            }
        }
        
        internal static string _0862fd10_22bb_44b6_9eaa_716df50b3dbf {
            get {
                return ResourceManager.GetString("0862fd10-22bb-44b6-9eaa-716df50b3dbf", resourceCulture);
            }
        }
        
        internal static string _08637a53_cf73_4450_b951_10bef40b0edb {
            get {
                return ResourceManager.GetString("08637a53-cf73-4450-b951-10bef40b0edb", resourceCulture);
            }
        }
        
        internal static string _0863960a_51b1_47f7_85ce_ede3ca662983 {
            get {
                return ResourceManager.GetString("0863960a-51b1-47f7-85ce-ede3ca662983", resourceCulture);
            }
        }
        
        internal static string _0865e034_b3a0_4762_aa7f_d2b4ac260801 {
            get {
                return ResourceManager.GetString("0865e034-b3a0-4762-aa7f-d2b4ac260801", resourceCulture);
            }
        }
        
        internal static string _086c72d1_78bf_41bf_b333_9bbdc8526727 {
            get {
                return ResourceManager.GetString("086c72d1-78bf-41bf-b333-9bbdc8526727", resourceCulture);
            }
        }
        
        internal static string _086e0096_7e6c_45da_959f_a6e20bf28c23 {
            get {
                return ResourceManager.GetString("086e0096-7e6c-45da-959f-a6e20bf28c23", resourceCulture);
            }
        }
        
        internal static string _0877a62d_2195_4845_9e85_d4f27f913d24 {
            get {
                return ResourceManager.GetString("0877a62d-2195-4845-9e85-d4f27f913d24", resourceCulture);
            }
        }
        
        internal static string _0877d142_987c_442d_a5e7_595ccf863f45 {
            get {
                return ResourceManager.GetString("0877d142-987c-442d-a5e7-595ccf863f45", resourceCulture);
            }
        }
        
        internal static string _087cb5f7_d6d7_4e68_972d_adfd3e5e7544 {
            get {
                return ResourceManager.GetString("087cb5f7-d6d7-4e68-972d-adfd3e5e7544", resourceCulture);
            }
        }
        
        internal static string _087e29b9_4441_495e_8286_81ba36b2dfd9 {
            get {
                return ResourceManager.GetString("087e29b9-4441-495e-8286-81ba36b2dfd9", resourceCulture);
            }
        }
        
        internal static string _087e9d89_3952_44a0_96ad_d90a8ac6b3a7 {
            get {
                return ResourceManager.GetString("087e9d89-3952-44a0-96ad-d90a8ac6b3a7", resourceCulture);
            }
        }
        
        internal static string _08839833_e8d8_464e_a77b_a73f23df5b14 {
            get {
                return ResourceManager.GetString("08839833-e8d8-464e-a77b-a73f23df5b14", resourceCulture);
            }
        }
        
        internal static string _088fe331_e226_4661_9185_9287fa828564 {
            get {
                return ResourceManager.GetString("088fe331-e226-4661-9185-9287fa828564", resourceCulture);
            }
        }
        
        internal static string _0898ea1f_e2f2_445a_9dc9_a413db2ba951 {
            get {
                return ResourceManager.GetString("0898ea1f-e2f2-445a-9dc9-a413db2ba951", resourceCulture);
            }
        }
        
        internal static string _089c7e35_9990_4afa_b521_df96ab608538 {
            get {
                return ResourceManager.GetString("089c7e35-9990-4afa-b521-df96ab608538", resourceCulture);
            }
        }
        
        internal static string _08a789c3_50e6_496d_84bd_7affee38fed7 {
            get {
                return ResourceManager.GetString("08a789c3-50e6-496d-84bd-7affee38fed7", resourceCulture);
            }
        }
        
        internal static string _08acfce7_7496_4228_ab4d_30a219523f47 {
            get {
                return ResourceManager.GetString("08acfce7-7496-4228-ab4d-30a219523f47", resourceCulture);
            }
        }
        
        internal static string _08b480d7_940a_4632_ba2c_8e88828f6882 {
            get {
                return ResourceManager.GetString("08b480d7-940a-4632-ba2c-8e88828f6882", resourceCulture);
            }
        }
        
        internal static string _08b834f6_25d1_47aa_b7c1_7e750643bb6b {
            get {
                return ResourceManager.GetString("08b834f6-25d1-47aa-b7c1-7e750643bb6b", resourceCulture);
            }
        }
        
        internal static string _08cde106_162c_452f_9836_af8ecc7e4b08 {
            get {
                return ResourceManager.GetString("08cde106-162c-452f-9836-af8ecc7e4b08", resourceCulture);
            }
        }
        
        internal static string _08f53bc4_c468_445e_b225_02771f051036 {
            get {
                return ResourceManager.GetString("08f53bc4-c468-445e-b225-02771f051036", resourceCulture);
            }
        }
        
        internal static string _08fa065c_e6de_4724_83f1_001d0492ce61 {
            get {
                return ResourceManager.GetString("08fa065c-e6de-4724-83f1-001d0492ce61", resourceCulture);
            }
        }
        
        internal static string _08feef83_f62e_4187_9b16_a505833cb272 {
            get {
                return ResourceManager.GetString("08feef83-f62e-4187-9b16-a505833cb272", resourceCulture);
            }
        }
        
        internal static string _090a13ea_8b24_4494_8323_732ca59cda63 {
            get {
                return ResourceManager.GetString("090a13ea-8b24-4494-8323-732ca59cda63", resourceCulture);
            }
        }
        
        internal static string _0910c275_e306_490f_95dc_9c3d0c6908fa {
            get {
                return ResourceManager.GetString("0910c275-e306-490f-95dc-9c3d0c6908fa", resourceCulture);
            }
        }
        
        internal static string _0911dc64_4378_4713_ac60_39b69733ef1c {
            get {
                return ResourceManager.GetString("0911dc64-4378-4713-ac60-39b69733ef1c", resourceCulture);
            }
        }
        
        internal static string _0911e7fc_ddf0_4aef_9cf0_b6a5f73b38cd {
            get {
                return ResourceManager.GetString("0911e7fc-ddf0-4aef-9cf0-b6a5f73b38cd", resourceCulture);
            }
        }
        
        internal static string _09176471_eea1_4ba8_bba1_ef60965050a8 {
            get {
                return ResourceManager.GetString("09176471-eea1-4ba8-bba1-ef60965050a8", resourceCulture);
            }
        }
        
        internal static string _091c00bd_ea52_4b99_9a64_5f994966ed90 {
            get {
                return ResourceManager.GetString("091c00bd-ea52-4b99-9a64-5f994966ed90", resourceCulture);
            }
        }
        
        internal static string _091fb676_a701_4ac8_af55_4c55e7c67435 {
            get {
                return ResourceManager.GetString("091fb676-a701-4ac8-af55-4c55e7c67435", resourceCulture);
            }
        }
        
        internal static string _09259e24_3669_4eac_aba5_469129279b3c {
            get {
                return ResourceManager.GetString("09259e24-3669-4eac-aba5-469129279b3c", resourceCulture);
            }
        }
        
        internal static string _0927346c_3f75_4eed_97c9_f0044b47a495 {
            get {
                return ResourceManager.GetString("0927346c-3f75-4eed-97c9-f0044b47a495", resourceCulture);
            }
        }
        
        internal static string _092c6528_b6e9_468c_8809_6a240ae57d4a {
            get {
                return ResourceManager.GetString("092c6528-b6e9-468c-8809-6a240ae57d4a", resourceCulture);
            }
        }
        
        internal static string _092d386a_5192_4f1a_897b_39f1547aa6a2 {
            get {
                return ResourceManager.GetString("092d386a-5192-4f1a-897b-39f1547aa6a2", resourceCulture);
            }
        }
        
        internal static string _09318342_832d_4951_9070_668269544c4d {
            get {
                return ResourceManager.GetString("09318342-832d-4951-9070-668269544c4d", resourceCulture);
            }
        }
        
        internal static string _093cd1a4_4b8a_4ee5_a1e4_9b36e9d1ccab {
            get {
                return ResourceManager.GetString("093cd1a4-4b8a-4ee5-a1e4-9b36e9d1ccab", resourceCulture);
            }
        }
        
        internal static string _094ebffb_7d47_4d37_95f1_b93fbbdbc16d {
            get {
                return ResourceManager.GetString("094ebffb-7d47-4d37-95f1-b93fbbdbc16d", resourceCulture);
            }
        }
        
        internal static string _0953492a_6659_44a8_98c9_d50f66711605 {
            get {
                return ResourceManager.GetString("0953492a-6659-44a8-98c9-d50f66711605", resourceCulture);
            }
        }
        
        internal static string _0965121f_9d53_4dc2_ba71_df98008d69f7 {
            get {
                return ResourceManager.GetString("0965121f-9d53-4dc2-ba71-df98008d69f7", resourceCulture);
            }
        }
        
        internal static string _096f70e4_e441_4adb_b714_33ab8ef2e97c {
            get {
                return ResourceManager.GetString("096f70e4-e441-4adb-b714-33ab8ef2e97c", resourceCulture);
            }
        }
        
        internal static string _09706d9d_146f_4016_8038_029f49d54946 {
            get {
                return ResourceManager.GetString("09706d9d-146f-4016-8038-029f49d54946", resourceCulture);
            }
        }
        
        internal static string _097090b5_87ff_4433_8e4c_4d168243fde2 {
            get {
                return ResourceManager.GetString("097090b5-87ff-4433-8e4c-4d168243fde2", resourceCulture);
            }
        }
        
        internal static string _09714f1a_00c6_4010_bf67_cecae8889ec5 {
            get {
                return ResourceManager.GetString("09714f1a-00c6-4010-bf67-cecae8889ec5", resourceCulture);
            }
        }
        
        internal static string _09743a4c_fad1_4e3f_9b40_8f0793745652 {
            get {
                return ResourceManager.GetString("09743a4c-fad1-4e3f-9b40-8f0793745652", resourceCulture);
            }
        }
        
        internal static string _097fdcfa_1487_402a_8e50_90366efa94a4 {
            get {
                return ResourceManager.GetString("097fdcfa-1487-402a-8e50-90366efa94a4", resourceCulture);
            }
        }
        
        internal static string _098967fc_3c47_48c4_8298_4b56be502ca7 {
            get {
                return ResourceManager.GetString("098967fc-3c47-48c4-8298-4b56be502ca7", resourceCulture);
            }
        }
        
        internal static string _098f43f9_fb8a_43c9_85a5_b25091c560d5 {
            get {
                return ResourceManager.GetString("098f43f9-fb8a-43c9-85a5-b25091c560d5", resourceCulture);
            }
        }
        
        internal static string _09906903_a592_4caa_93fc_296580278769 {
            get {
                return ResourceManager.GetString("09906903-a592-4caa-93fc-296580278769", resourceCulture);
            }
        }
        
        internal static string _0990bca6_43c9_40e8_9cda_b60974722f71 {
            get {
                return ResourceManager.GetString("0990bca6-43c9-40e8-9cda-b60974722f71", resourceCulture);
            }
        }
        
        internal static string _099356d5_b096_422b_b57f_cae764ac17a2 {
            get {
                return ResourceManager.GetString("099356d5-b096-422b-b57f-cae764ac17a2", resourceCulture);
            }
        }
        
        internal static string _099d152e_b27d_4866_beaa_772060517512 {
            get {
                return ResourceManager.GetString("099d152e-b27d-4866-beaa-772060517512", resourceCulture);
            }
        }
        
        internal static string _09a67f2f_ab4c_4699_8913_0c9cd56c16c7 {
            get {
                return ResourceManager.GetString("09a67f2f-ab4c-4699-8913-0c9cd56c16c7", resourceCulture);
            }
        }
        
        internal static string _09a7b1d2_dc93_4b20_9a0a_a5a25d50b8ad {
            get {
                return ResourceManager.GetString("09a7b1d2-dc93-4b20-9a0a-a5a25d50b8ad", resourceCulture);
            }
        }
        
        internal static string _09a82e10_83f8_40eb_a473_251d962781f7 {
            get {
                return ResourceManager.GetString("09a82e10-83f8-40eb-a473-251d962781f7", resourceCulture);
            }
        }
        
        internal static string _09b268c9_b506_460e_bd27_80c85d47975d {
            get {
                return ResourceManager.GetString("09b268c9-b506-460e-bd27-80c85d47975d", resourceCulture);
            }
        }
        
        internal static string _09b6b502_ce87_40b4_b84b_a197f848e33c {
            get {
                return ResourceManager.GetString("09b6b502-ce87-40b4-b84b-a197f848e33c", resourceCulture);
            }
        }
        
        internal static string _09c38880_3b4d_4b8e_aa01_2d11149534b0 {
            get {
                return ResourceManager.GetString("09c38880-3b4d-4b8e-aa01-2d11149534b0", resourceCulture);
            }
        }
        
        internal static string _09cc274f_a763_412e_8bd2_34bf1fcc4e52 {
            get {
                return ResourceManager.GetString("09cc274f-a763-412e-8bd2-34bf1fcc4e52", resourceCulture);
            }
        }
        
        internal static string _09d5f882_6169_4b11_9f1c_29915133d503 {
            get {
                return ResourceManager.GetString("09d5f882-6169-4b11-9f1c-29915133d503", resourceCulture);
            }
        }
        
        internal static string _09d75595_576f_421e_af3a_9eba9de6f46b {
            get {
                return ResourceManager.GetString("09d75595-576f-421e-af3a-9eba9de6f46b", resourceCulture);
            }
        }
        
        internal static string _09e723b2_7d20_40ce_b4ee_451c078b627b {
            get {
                return ResourceManager.GetString("09e723b2-7d20-40ce-b4ee-451c078b627b", resourceCulture);
            }
        }
        
        internal static string _09ed300f_94ee_4b2f_9912_3723828f7e25 {
            get {
                return ResourceManager.GetString("09ed300f-94ee-4b2f-9912-3723828f7e25", resourceCulture);
            }
        }
        
        internal static string _09ed36c6_51ac_4f01_8a29_f18d0e806ed9 {
            get {
                return ResourceManager.GetString("09ed36c6-51ac-4f01-8a29-f18d0e806ed9", resourceCulture);
            }
        }
        
        internal static string _09efdd7c_b6fb_4908_b463_00ba4cec0a35 {
            get {
                return ResourceManager.GetString("09efdd7c-b6fb-4908-b463-00ba4cec0a35", resourceCulture);
            }
        }
        
        internal static string _09f914f7_707e_425c_bbb3_340403a34398 {
            get {
                return ResourceManager.GetString("09f914f7-707e-425c-bbb3-340403a34398", resourceCulture);
            }
        }
        
        internal static string _0a022dec_f961_46b7_940e_17a9656b226f {
            get {
                return ResourceManager.GetString("0a022dec-f961-46b7-940e-17a9656b226f", resourceCulture);
            }
        }
        
        internal static string _0a0e5c02_61d5_472d_82b1_abff69cfb42a {
            get {
                return ResourceManager.GetString("0a0e5c02-61d5-472d-82b1-abff69cfb42a", resourceCulture);
            }
        }
        
        internal static string _0a10073c_77f0_480c_9d08_4c0fef32a6aa {
            get {
                return ResourceManager.GetString("0a10073c-77f0-480c-9d08-4c0fef32a6aa", resourceCulture);
            }
        }
        
        internal static string _0a13ac05_2241_498f_a8fe_68950183dae9 {
            get {
                return ResourceManager.GetString("0a13ac05-2241-498f-a8fe-68950183dae9", resourceCulture);
            }
        }
    }
}
