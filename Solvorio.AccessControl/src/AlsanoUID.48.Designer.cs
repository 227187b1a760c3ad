namespace Solvorio.AccessControl
{
    internal partial class AlsanoUID {
        
        internal static string b9a5eed4_dd7e_4da4_b26c_a8a83456813b {
            get {
                return ResourceManager.GetString("b9a5eed4-dd7e-4da4-b26c-a8a83456813b", resourceCulture);
            }
        }
        
        internal static string b9b94ffb_2761_4177_aad0_2416c9241fab {
            get {
                return ResourceManager.GetString("b9b94ffb-2761-4177-aad0-2416c9241fab", resourceCulture);
            }
        }
        
        internal static string b9c7f980_8381_4fce_906c_a99e2e4db58a {
            get {
                return ResourceManager.GetString("b9c7f980-8381-4fce-906c-a99e2e4db58a", resourceCulture);
            }
        }
        
        internal static string b9ccd55a_32a7_4107_aef2_bda0be37fe54 {
            get {
                return ResourceManager.GetString("b9ccd55a-32a7-4107-aef2-bda0be37fe54", resourceCulture);
            }
        }
        
        internal static string b9cdf959_55cc_430c_8d53_669041d55e43 {
            get {
                return ResourceManager.GetString("b9cdf959-55cc-430c-8d53-669041d55e43", resourceCulture);
            }
        }
        
        internal static string b9d77987_4807_4d04_9e8f_5ed31e862c9a {
            get {
                return ResourceManager.GetString("b9d77987-4807-4d04-9e8f-5ed31e862c9a", resourceCulture);
            }
        }
        
        internal static string b9dbf4cd_32fb_4ed7_b430_3c31bf879bc8 {
            get {
                return ResourceManager.GetString("b9dbf4cd-32fb-4ed7-b430-3c31bf879bc8", resourceCulture);
            }
        }
        
        internal static string b9e3983d_7e68_4ddb_9d91_ed08b4388704 {
            get {
                return ResourceManager.GetString("b9e3983d-7e68-4ddb-9d91-ed08b4388704", resourceCulture);
            }
        }
        
        internal static string b9e82755_c395_4f9e_8437_0469316c2c9c {
            get {
                return ResourceManager.GetString("b9e82755-c395-4f9e-8437-0469316c2c9c", resourceCulture);
            }
        }
        
        internal static string b9edf879_06e2_4ee7_8c65_cabf8c10437b {
            get {
                return ResourceManager.GetString("b9edf879-06e2-4ee7-8c65-cabf8c10437b", resourceCulture);
            }
        }
        
        internal static string b9f2e731_c99b_47d7_807b_ca69e26aa52b {
            get {
                return ResourceManager.GetString("b9f2e731-c99b-47d7-807b-ca69e26aa52b", resourceCulture);
            }
        }
        
        internal static string b9fba8d7_5df9_4bd0_aafe_603dd6d51e73 {
            get {
                return ResourceManager.GetString("b9fba8d7-5df9-4bd0-aafe-603dd6d51e73", resourceCulture);
            }
        }
        
        internal static string ba08433b_88f9_493f_ad15_6f97f9e96e5f {
            get {
                return ResourceManager.GetString("ba08433b-88f9-493f-ad15-6f97f9e96e5f", resourceCulture);
            }
        }
        
        internal static string ba09c801_f8cf_4d3c_9e18_b0a9e8a23382 {
            get {
                return ResourceManager.GetString("ba09c801-f8cf-4d3c-9e18-b0a9e8a23382", resourceCulture);
            }
        }
        
        internal static string ba0d1602_be77_4f2a_be27_70a69559f9e2 {
            get {
                return ResourceManager.GetString("ba0d1602-be77-4f2a-be27-70a69559f9e2", resourceCulture);
            }
        }
        
        internal static string ba134450_4a60_4f55_8bcd_5c6c289dc416 {
            get {
                return ResourceManager.GetString("ba134450-4a60-4f55-8bcd-5c6c289dc416", resourceCulture);
            }
        }
        
        internal static string ba158ee4_f847_4451_87bc_0009a7dc14ec {
            get {
                return ResourceManager.GetString("ba158ee4-f847-4451-87bc-0009a7dc14ec", resourceCulture);
            }
        }
        
        internal static string ba15e096_0682_4308_ae98_c9a5f9525b37 {
            get {
                return ResourceManager.GetString("ba15e096-0682-4308-ae98-c9a5f9525b37", resourceCulture);
            }
        }
        
        internal static string ba18d3ee_29d6_46cc_a30e_d967ac7ac640 {
            get {
                return ResourceManager.GetString("ba18d3ee-29d6-46cc-a30e-d967ac7ac640", resourceCulture);
            }
        }
        
        internal static string ba2137e9_c698_4aea_a85c_b2527d151088 {
            get {
                return ResourceManager.GetString("ba2137e9-c698-4aea-a85c-b2527d151088", resourceCulture);
            }
        }
        
        internal static string ba2d1f07_6187_46f5_96b7_90683ec5eb41 {
            get {
                return ResourceManager.GetString("ba2d1f07-6187-46f5-96b7-90683ec5eb41", resourceCulture);
            }
        }
        
        internal static string ba2d3ca9_6989_4b94_9035_dc26d7b73c8c {
            get {
                return ResourceManager.GetString("ba2d3ca9-6989-4b94-9035-dc26d7b73c8c", resourceCulture);
            }
        }
        
        internal static string ba41df71_031f_429e_8e6b_e425da188b1f {
            get {
                return ResourceManager.GetString("ba41df71-031f-429e-8e6b-e425da188b1f", resourceCulture);
            }
        }
        
        internal static string ba43d295_e355_42d7_9da5_4746cc83ad56 {
            get {
                return ResourceManager.GetString("ba43d295-e355-42d7-9da5-4746cc83ad56", resourceCulture);
            }
        }
        
        internal static string ba48f4cf_17f3_43b3_af94_d820b425bc5d {
            get {
                return ResourceManager.GetString("ba48f4cf-17f3-43b3-af94-d820b425bc5d", resourceCulture);
            }
        }
        
        internal static string ba492ba6_bd49_44e1_a88a_285945cb8b2c {
            get {
                return ResourceManager.GetString("ba492ba6-bd49-44e1-a88a-285945cb8b2c", resourceCulture);
            }
        }
        
        internal static string ba4d02b0_ecd8_4b55_a82b_38be5a47652f {
            get {
                return ResourceManager.GetString("ba4d02b0-ecd8-4b55-a82b-38be5a47652f", resourceCulture);
            }
        }
        
        internal static string ba4f6a30_b155_4cee_ba4a_c083690fc20a {
            get {
                return ResourceManager.GetString("ba4f6a30-b155-4cee-ba4a-c083690fc20a", resourceCulture);
            }
        }
        
        internal static string ba50338d_5fff_49bb_bfc3_d6f3a7425801 {
            get {
                return ResourceManager.GetString("ba50338d-5fff-49bb-bfc3-d6f3a7425801", resourceCulture);
            }
        }
        
        internal static string ba5174a3_3114_4cc7_bc6e_847da177fc08 {
            get {
                return ResourceManager.GetString("ba5174a3-3114-4cc7-bc6e-847da177fc08", resourceCulture);
            }
        }
        
        internal static string ba5542bc_b79e_43cc_b434_e937f09b3c9f {
            get {
                return ResourceManager.GetString("ba5542bc-b79e-43cc-b434-e937f09b3c9f", resourceCulture);
            }
        }
        
        internal static string ba5f52a0_61a1_4688_a3bc_8dbdbe4bc3d0 {
            get {
                return ResourceManager.GetString("ba5f52a0-61a1-4688-a3bc-8dbdbe4bc3d0", resourceCulture);
            }
        }
        
        internal static string ba610c7d_41b6_4de5_a4c4_f5a8ef894df4 {
            get {
                return ResourceManager.GetString("ba610c7d-41b6-4de5-a4c4-f5a8ef894df4", resourceCulture);
            }
        }
        
        internal static string ba6b9e66_9332_427d_b32a_bc1d7a39f164 {
            get {
                return ResourceManager.GetString("ba6b9e66-9332-427d-b32a-bc1d7a39f164", resourceCulture);
            }
        }
        
        internal static string ba7dd0cc_c109_41d7_9a3c_d4e574d27577 {
            get {
                return ResourceManager.GetString("ba7dd0cc-c109-41d7-9a3c-d4e574d27577", resourceCulture);
            }
        }
        
        internal static string ba7edf76_4f46_4046_899a_6003d70d7f3d {
            get {
                return ResourceManager.GetString("ba7edf76-4f46-4046-899a-6003d70d7f3d", resourceCulture);
            }
        }
        
        internal static string ba80f4a2_12fe_4a3b_84dc_d1f40e45a4a8 {
            get {
                return ResourceManager.GetString("ba80f4a2-12fe-4a3b-84dc-d1f40e45a4a8", resourceCulture);
            }
        }
        
        internal static string ba858971_8ae4_47fb_bff8_c9678f0c993c {
            get {
                return ResourceManager.GetString("ba858971-8ae4-47fb-bff8-c9678f0c993c", resourceCulture);
            }
        }
        
        internal static string ba91e7ee_f900_46f6_85c2_1bf84f4ac9ac {
            get {
                return ResourceManager.GetString("ba91e7ee-f900-46f6-85c2-1bf84f4ac9ac", resourceCulture);
            }
        }
        
        internal static string ba9c8ece_7f32_4afb_b6b0_f744955220fa {
            get {
                return ResourceManager.GetString("ba9c8ece-7f32-4afb-b6b0-f744955220fa", resourceCulture);
            }
        }
        
        internal static string ba9e2f90_de31_4422_b898_ce578db9a307 {
            get {
                return ResourceManager.GetString("ba9e2f90-de31-4422-b898-ce578db9a307", resourceCulture);
            }
        }
        
        internal static string baa14ea6_9dff_407e_9d76_b767d7e13d72 {
            get {
                return ResourceManager.GetString("baa14ea6-9dff-407e-9d76-b767d7e13d72", resourceCulture);
            }
        }
        
        internal static string baa1b87f_3e28_4eb8_a9c8_efa661503fb9 {
            get {
                return ResourceManager.GetString("baa1b87f-3e28-4eb8-a9c8-efa661503fb9", resourceCulture);
            }
        }
        
        internal static string baaff5d8_44df_4e5c_8d8e_97720814f80f {
            get {
                return ResourceManager.GetString("baaff5d8-44df-4e5c-8d8e-97720814f80f", resourceCulture);
            }
        }
        
        internal static string bab28b0e_f27a_437a_bcc0_9af0a945e06f {
            get {
                return ResourceManager.GetString("bab28b0e-f27a-437a-bcc0-9af0a945e06f", resourceCulture);
            }
        }
        
        internal static string bab782a6_70a8_466e_87c5_f50ce2bdcf33 {
            get {
                return ResourceManager.GetString("bab782a6-70a8-466e-87c5-f50ce2bdcf33", resourceCulture);
            }
        }
        
        internal static string babb57a4_c567_4369_91a3_ae3361d735f7 {
            get {
                return ResourceManager.GetString("babb57a4-c567-4369-91a3-ae3361d735f7", resourceCulture);
            }
        }
        
        internal static string babe2e99_4689_4a24_96eb_4d6a7fa7f564 {
            get {
                return ResourceManager.GetString("babe2e99-4689-4a24-96eb-4d6a7fa7f564", resourceCulture);
            }
        }
        
        internal static string babf2c76_e7a6_470d_955a_431f07e06fbe {
            get {
                return ResourceManager.GetString("babf2c76-e7a6-470d-955a-431f07e06fbe", resourceCulture);
            }
        }
        
        internal static string bac682b9_8bfe_4c11_8671_9c0c54b90086 {
            get {
                return ResourceManager.GetString("bac682b9-8bfe-4c11-8671-9c0c54b90086", resourceCulture);
            }
        }
        
        internal static string bac89aae_f65a_43de_8ecf_5f762a266452 {
            get {
                return ResourceManager.GetString("bac89aae-f65a-43de-8ecf-5f762a266452", resourceCulture);
            }
        }
        
        internal static string bacd6c3b_d56d_48d0_b280_1c89734e77d7 {
            get {
                return ResourceManager.GetString("bacd6c3b-d56d-48d0-b280-1c89734e77d7", resourceCulture);
            }
        }
        
        internal static string bad248cc_4a8a_437d_814d_dbcf92aa1124 {
            get {
                return ResourceManager.GetString("bad248cc-4a8a-437d-814d-dbcf92aa1124", resourceCulture);
            }
        }
        
        internal static string bad95720_5c4d_42ab_91e9_031f1663cd58 {
            get {
                return ResourceManager.GetString("bad95720-5c4d-42ab-91e9-031f1663cd58", resourceCulture);
            }
        }
        
        internal static string badb5170_ed82_418b_8751_46d60e7f3fd4 {
            get {
                return ResourceManager.GetString("badb5170-ed82-418b-8751-46d60e7f3fd4", resourceCulture);
            }
        }
        
        internal static string bae51952_10d1_4f1a_97bc_b1879f7ebb4b {
            get {
                return ResourceManager.GetString("bae51952-10d1-4f1a-97bc-b1879f7ebb4b", resourceCulture);
            }
        }
        
        internal static string baf76ae6_a136_4827_b3b2_7dbc1924fef1 {
            get {
                return ResourceManager.GetString("baf76ae6-a136-4827-b3b2-7dbc1924fef1", resourceCulture);
            }
        }
        
        internal static string baf87c74_a4ea_48a7_bd0f_145afc1589df {
            get {
                return ResourceManager.GetString("baf87c74-a4ea-48a7-bd0f-145afc1589df", resourceCulture);
            }
        }
        
        internal static string bb011b3e_dffe_46c9_a0a5_90bfc835c57e {
            get {
                return ResourceManager.GetString("bb011b3e-dffe-46c9-a0a5-90bfc835c57e", resourceCulture);
            }
        }
        
        internal static string bb05368e_593e_4de5_8bfb_727bd4af1243 {
            get {
                return ResourceManager.GetString("bb05368e-593e-4de5-8bfb-727bd4af1243", resourceCulture);
            }
        }
        
        internal static string bb112063_0f95_4b08_90ab_00a93dba3e92 {
            get {
                return ResourceManager.GetString("bb112063-0f95-4b08-90ab-00a93dba3e92", resourceCulture);
            }
        }
        
        internal static string bb11216b_f11b_4a6b_8fe4_adce72307357 {
            get {
                return ResourceManager.GetString("bb11216b-f11b-4a6b-8fe4-adce72307357", resourceCulture);
            }
        }
        
        internal static string bb1432a4_5335_4654_834e_4db2c9ca724c {
            get {
                return ResourceManager.GetString("bb1432a4-5335-4654-834e-4db2c9ca724c", resourceCulture);
            }
        }
        
        internal static string bb18ecaa_e8cf_424b_aa4a_ca0e738d5e61 {
            get {
                return ResourceManager.GetString("bb18ecaa-e8cf-424b-aa4a-ca0e738d5e61", resourceCulture);
            }
        }
        
        internal static string bb1a295d_8184_4106_aec7_3ecd55c9ed5f {
            get {
                return ResourceManager.GetString("bb1a295d-8184-4106-aec7-3ecd55c9ed5f", resourceCulture);
            }
        }
        
        internal static string bb225fd6_9446_4ac7_9e15_49afe9b47512 {
            get {
                return ResourceManager.GetString("bb225fd6-9446-4ac7-9e15-49afe9b47512", resourceCulture);
            }
        }
        
        internal static string bb2ebdd0_0fa9_44b7_8173_beedbf7cc497 {
            get {
                return ResourceManager.GetString("bb2ebdd0-0fa9-44b7-8173-beedbf7cc497", resourceCulture);
            }
        }
        
        internal static string bb3370cf_a035_408e_9cab_2e1176570c6f {
            get {
                return ResourceManager.GetString("bb3370cf-a035-408e-9cab-2e1176570c6f", resourceCulture);
            }
        }
        
        internal static string bb3ea8b2_0e09_49a2_8f3d_534e40bd1bdc {
            get {
                return ResourceManager.GetString("bb3ea8b2-0e09-49a2-8f3d-534e40bd1bdc", resourceCulture);
            }
        }
        
        internal static string bb3f03ec_ba06_4ee8_b682_8eeab7ef6d48 {
            get {
                return ResourceManager.GetString("bb3f03ec-ba06-4ee8-b682-8eeab7ef6d48", resourceCulture);
            }
        }
        
        internal static string bb443dcd_a54d_4527_a254_09227095f10b {
            get {
                return ResourceManager.GetString("bb443dcd-a54d-4527-a254-09227095f10b", resourceCulture);
            }
        }
        
        internal static string bb480f6a_42ba_4e89_aa29_7cadda4c3f9d {
            get {
                return ResourceManager.GetString("bb480f6a-42ba-4e89-aa29-7cadda4c3f9d", resourceCulture);
            }
        }
        
        internal static string bb491e22_d0c1_425e_ac72_aea5e7e65bbd {
            get {
                return ResourceManager.GetString("bb491e22-d0c1-425e-ac72-aea5e7e65bbd", resourceCulture);
            }
        }
        
        internal static string bb4caf9b_c4d6_4e91_a934_3615e8618eb6 {
            get {
                return ResourceManager.GetString("bb4caf9b-c4d6-4e91-a934-3615e8618eb6", resourceCulture);
            }
        }
        
        internal static string bb523357_7a84_4d35_b939_60f431df833c {
            get {
                return ResourceManager.GetString("bb523357-7a84-4d35-b939-60f431df833c", resourceCulture);
            }
        }
        
        internal static string bb54f0eb_7192_4675_982e_2edc3ee6b17d {
            get {
                return ResourceManager.GetString("bb54f0eb-7192-4675-982e-2edc3ee6b17d", resourceCulture);
            }
        }
        
        internal static string bb576a3c_3d6e_4e80_b587_309bbd604160 {
            get {
                return ResourceManager.GetString("bb576a3c-3d6e-4e80-b587-309bbd604160", resourceCulture);
            }
        }
        
        internal static string bb59880e_44f1_426a_b739_b4828c472e34 {
            get {
                return ResourceManager.GetString("bb59880e-44f1-426a-b739-b4828c472e34", resourceCulture);
            }
        }
        
        internal static string bb5b6d5d_7100_44d0_9d0c_503c187e5212 {
            get {
                return ResourceManager.GetString("bb5b6d5d-7100-44d0-9d0c-503c187e5212", resourceCulture);
            }
        }
        
        internal static string bb6215f0_558b_4774_a5fa_3a3fb2a5b4a0 {
            get {
                return ResourceManager.GetString("bb6215f0-558b-4774-a5fa-3a3fb2a5b4a0", resourceCulture);
            }
        }
        
        internal static string bb67ea62_f25e_4103_8432_e45a321f368c {
            get {
                return ResourceManager.GetString("bb67ea62-f25e-4103-8432-e45a321f368c", resourceCulture);
            }
        }
        
        internal static string bb742968_f945_4b71_88c4_d1bf8046cd8b {
            get {
                return ResourceManager.GetString("bb742968-f945-4b71-88c4-d1bf8046cd8b", resourceCulture);
            }
        }
        
        internal static string bb7743e5_159c_4bab_ba5c_cc89a5242167 {
            get {
                return ResourceManager.GetString("bb7743e5-159c-4bab-ba5c-cc89a5242167", resourceCulture);
            }
        }
        
        internal static string bb7812a0_9d2d_44ba_a475_bff23940b1b7 {
            get {
                return ResourceManager.GetString("bb7812a0-9d2d-44ba-a475-bff23940b1b7", resourceCulture);
            }
        }
        
        internal static string bb7b3044_9386_4d88_852c_1f643e0d8b4c {
            get {
                return ResourceManager.GetString("bb7b3044-9386-4d88-852c-1f643e0d8b4c", resourceCulture);
            }
        }
        
        internal static string bb809236_35c9_4351_a626_5dec8cae8405 {
            get {
                return ResourceManager.GetString("bb809236-35c9-4351-a626-5dec8cae8405", resourceCulture);
            }
        }
        
        internal static string bb811cbe_ea6e_4fa8_8780_9526377c820c {
            get {
                return ResourceManager.GetString("bb811cbe-ea6e-4fa8-8780-9526377c820c", resourceCulture);
            }
        }
        
        internal static string bb879b4e_c7ea_4e6b_b39d_434e1e13045e {
            get {
                return ResourceManager.GetString("bb879b4e-c7ea-4e6b-b39d-434e1e13045e", resourceCulture);
            }
        }
        
        internal static string bb967a61_9315_4036_81b0_5de7c0c35e1b {
            get {
                return ResourceManager.GetString("bb967a61-9315-4036-81b0-5de7c0c35e1b", resourceCulture);
            }
        }
        
        internal static string bb9b03b0_8277_499d_8ea9_9c331f81059e {
            get {
                return ResourceManager.GetString("bb9b03b0-8277-499d-8ea9-9c331f81059e", resourceCulture);
            }
        }
        
        internal static string bba24ea0_44ac_406c_bddd_e6cfaaee9793 {
            get {
                return ResourceManager.GetString("bba24ea0-44ac-406c-bddd-e6cfaaee9793", resourceCulture);
            }
        }
        
        internal static string bba3ba69_be81_4896_8455_bdfb21a7bc4a {
            get {
                return ResourceManager.GetString("bba3ba69-be81-4896-8455-bdfb21a7bc4a", resourceCulture);
            }
        }
        
        internal static string bba864c3_8719_41cd_a4ed_0709dee94f0a {
            get {
                return ResourceManager.GetString("bba864c3-8719-41cd-a4ed-0709dee94f0a", resourceCulture);
            }
        }
        
        internal static string bbc3020f_a699_4065_81d9_09b0fd260f65 {
            get {
                return ResourceManager.GetString("bbc3020f-a699-4065-81d9-09b0fd260f65", resourceCulture);
            }
        }
        
        internal static string bbc3b11b_db95_4b79_8f77_e4ad58f6a5d3 {
            get {
                return ResourceManager.GetString("bbc3b11b-db95-4b79-8f77-e4ad58f6a5d3", resourceCulture);
            }
        }
        
        internal static string bbc6a538_fcc2_43ea_a071_1bbb80316e8b {
            get {
                return ResourceManager.GetString("bbc6a538-fcc2-43ea-a071-1bbb80316e8b", resourceCulture);
            }
        }
        
        internal static string bbd0f68d_f756_4d4a_acbd_7fe96f6cc3cf {
            get {
                return ResourceManager.GetString("bbd0f68d-f756-4d4a-acbd-7fe96f6cc3cf", resourceCulture);
            }
        }
        
        internal static string bbda56cf_d797_47a2_b417_5b1273c5f91a {
            get {
                return ResourceManager.GetString("bbda56cf-d797-47a2-b417-5b1273c5f91a", resourceCulture);
            }
        }
        
        internal static string bbdf9538_1237_4238_b343_b0f2dc33c793 {
            get {
                return ResourceManager.GetString("bbdf9538-1237-4238-b343-b0f2dc33c793", resourceCulture);
            }
        }
        
        internal static string bbe068d9_53e5_44a9_b815_417f58ec9a45 {
            get {
                return ResourceManager.GetString("bbe068d9-53e5-44a9-b815-417f58ec9a45", resourceCulture);
            }
        }
        
        internal static string bbf078f2_f40a_4a89_a533_349606cbb444 {
            get {
                return ResourceManager.GetString("bbf078f2-f40a-4a89-a533-349606cbb444", resourceCulture);
            }
        }
        
        internal static string bbf714e0_2b0d_44cb_9f61_4d52de3b631c {
            get {
                return ResourceManager.GetString("bbf714e0-2b0d-44cb-9f61-4d52de3b631c", resourceCulture);
            }
        }
        
        internal static string bbfe1edb_f9fd_4119_9866_273bb5945f81 {
            get {
                return ResourceManager.GetString("bbfe1edb-f9fd-4119-9866-273bb5945f81", resourceCulture);
            }
        }
        
        internal static string bc035bf7_8507_401d_8747_68096a9d1e2a {
            get {
                return ResourceManager.GetString("bc035bf7-8507-401d-8747-68096a9d1e2a", resourceCulture);
            }
        }
        
        internal static string bc064b53_149c_49c4_9dba_354cfcd40e66 {
            get {
                return ResourceManager.GetString("bc064b53-149c-49c4-9dba-354cfcd40e66", resourceCulture);
            }
        }
        
        internal static string bc0cb569_e8da_47b3_88bb_c3114f67009d {
            get {
                return ResourceManager.GetString("bc0cb569-e8da-47b3-88bb-c3114f67009d", resourceCulture);
            }
        }
        
        internal static string bc1a3d56_e4c0_4d7c_8cd2_0cbf4be9a8e7 {
            get {
                return ResourceManager.GetString("bc1a3d56-e4c0-4d7c-8cd2-0cbf4be9a8e7", resourceCulture);
            }
        }
        
        internal static string bc24d993_466f_4baa_bcac_ef918d806ca8 {
            get {
                return ResourceManager.GetString("bc24d993-466f-4baa-bcac-ef918d806ca8", resourceCulture);
            }
        }
        
        internal static string bc329401_b9cb_4d36_b7e1_fa63ee4c9ca1 {
            get {
                return ResourceManager.GetString("bc329401-b9cb-4d36-b7e1-fa63ee4c9ca1", resourceCulture);
            }
        }
        
        internal static string bc44ca50_d898_4d6f_9933_fafd0b006207 {
            get {
                return ResourceManager.GetString("bc44ca50-d898-4d6f-9933-fafd0b006207", resourceCulture);
            }
        }
        
        internal static string bc4c47b1_e555_44f9_bc38_4f51f12294b1 {
            get {
                return ResourceManager.GetString("bc4c47b1-e555-44f9-bc38-4f51f12294b1", resourceCulture);
            }
        }
        
        internal static string bc524fe9_d49e_4410_b781_028531032662 {
            get {
                return ResourceManager.GetString("bc524fe9-d49e-4410-b781-028531032662", resourceCulture);
            }
        }
        
        internal static string bc5b96af_c245_43e5_8b9a_c0f7fefcf404 {
            get {
                return ResourceManager.GetString("bc5b96af-c245-43e5-8b9a-c0f7fefcf404", resourceCulture);
            }
        }
        
        internal static string bc5c8077_59f1_43fd_b36e_d2875f0e5716 {
            get {
                return ResourceManager.GetString("bc5c8077-59f1-43fd-b36e-d2875f0e5716", resourceCulture);
            }
        }
        
        internal static string bc5d95ed_42f6_4d60_a25a_889bd53b1176 {
            get {
                return ResourceManager.GetString("bc5d95ed-42f6-4d60-a25a-889bd53b1176", resourceCulture);
            }
        }
        
        internal static string bc664ceb_7a10_4566_a08a_8c00574124c2 {
            get {
                return ResourceManager.GetString("bc664ceb-7a10-4566-a08a-8c00574124c2", resourceCulture);
            }
        }
        
        internal static string bc67c015_8147_4523_936b_dd66b9c33276 {
            get {
                return ResourceManager.GetString("bc67c015-8147-4523-936b-dd66b9c33276", resourceCulture);
            }
        }
        
        internal static string bc6e968a_57d5_414d_a6eb_c7a83deb7cf1 {
            get {
                return ResourceManager.GetString("bc6e968a-57d5-414d-a6eb-c7a83deb7cf1", resourceCulture);
            }
        }
        
        internal static string bc7a886b_d124_4eba_ba58_99c1ad29e6d0 {
            get {
                return ResourceManager.GetString("bc7a886b-d124-4eba-ba58-99c1ad29e6d0", resourceCulture);
            }
        }
        
        internal static string bc7dd78d_3ae3_4c21_9236_42332c3b30d1 {
            get {
                return ResourceManager.GetString("bc7dd78d-3ae3-4c21-9236-42332c3b30d1", resourceCulture);
            }
        }
        
        internal static string bc7f9913_208d_4092_b87c_6e54cc9419fe {
            get {
                return ResourceManager.GetString("bc7f9913-208d-4092-b87c-6e54cc9419fe", resourceCulture);
            }
        }
        
        internal static string bc7fd00f_1521_404a_93aa_2b82b70a6bd1 {
            get {
                return ResourceManager.GetString("bc7fd00f-1521-404a-93aa-2b82b70a6bd1", resourceCulture);
            }
        }
        
        internal static string bc82896e_0651_4d76_adbe_1d9812455159 {
            get {
                return ResourceManager.GetString("bc82896e-0651-4d76-adbe-1d9812455159", resourceCulture);
            }
        }
        
        internal static string bc8a562e_3f45_480a_87ee_731902f8ba28 {
            get {
                return ResourceManager.GetString("bc8a562e-3f45-480a-87ee-731902f8ba28", resourceCulture);
            }
        }
        
        internal static string bc8e7ff6_31e0_48bc_bdec_c4000962474d {
            get {
                return ResourceManager.GetString("bc8e7ff6-31e0-48bc-bdec-c4000962474d", resourceCulture);
            }
        }
        
        internal static string bc9c027b_dc33_40bb_946a_1653260e4899 {
            get {
                return ResourceManager.GetString("bc9c027b-dc33-40bb-946a-1653260e4899", resourceCulture);
            }
        }
        
        internal static string bc9c9b6e_5362_4b9c_829a_d379d81bd11e {
            get {
                return ResourceManager.GetString("bc9c9b6e-5362-4b9c-829a-d379d81bd11e", resourceCulture);
            }
        }
        
        internal static string bcab7027_8c46_4d81_ad12_0f26bd92601c {
            get {
                return ResourceManager.GetString("bcab7027-8c46-4d81-ad12-0f26bd92601c", resourceCulture);
            }
        }
        
        internal static string bcb2a40d_78db_4132_939e_31698bce1090 {
            get {
                return ResourceManager.GetString("bcb2a40d-78db-4132-939e-31698bce1090", resourceCulture);
            }
        }
        
        internal static string bcb3a3e1_9bc3_4284_89da_901e14df0f6d {
            get {
                return ResourceManager.GetString("bcb3a3e1-9bc3-4284-89da-901e14df0f6d", resourceCulture);
            }
        }
        
        internal static string bcc69099_17fb_4b1d_8681_d441ed8fba26 {
            get {
                return ResourceManager.GetString("bcc69099-17fb-4b1d-8681-d441ed8fba26", resourceCulture);
            }
        }
        
        internal static string bccaef39_2775_4352_ae3a_97accc645456 {
            get {
                return ResourceManager.GetString("bccaef39-2775-4352-ae3a-97accc645456", resourceCulture);
            }
        }
        
        internal static string bcd1437d_1974_4779_a9dd_c96418374a41 {
            get {
                return ResourceManager.GetString("bcd1437d-1974-4779-a9dd-c96418374a41", resourceCulture);
            }
        }
        
        internal static string bcd869a5_fdd9_4362_8a06_8f5b27394957 {
            get {
                return ResourceManager.GetString("bcd869a5-fdd9-4362-8a06-8f5b27394957", resourceCulture);
            }
        }
        
        internal static string bcdbc3c4_5967_45c2_b76b_45694b08f2f1 {
            get {
                return ResourceManager.GetString("bcdbc3c4-5967-45c2-b76b-45694b08f2f1", resourceCulture);
            }
        }
        
        internal static string bcdce231_017b_441c_a6ee_1fbaa079994a {
            get {
                return ResourceManager.GetString("bcdce231-017b-441c-a6ee-1fbaa079994a", resourceCulture);
            }
        }
        
        internal static string bce04601_2243_47a8_9648_d2edf27900b5 {
            get {
                return ResourceManager.GetString("bce04601-2243-47a8-9648-d2edf27900b5", resourceCulture);
            }
        }
        
        internal static string bce9b94d_5e81_4e6c_94c9_0efb910b6294 {
            get {
                return ResourceManager.GetString("bce9b94d-5e81-4e6c-94c9-0efb910b6294", resourceCulture);
            }
        }
        
        internal static string bce9c7bd_73fd_4d3c_85b0_bd0debc921d5 {
            get {
                return ResourceManager.GetString("bce9c7bd-73fd-4d3c-85b0-bd0debc921d5", resourceCulture);
            }
        }
        
        internal static string bced9a83_34a7_4599_8e98_83a04a43b4d3 {
            get {
                return ResourceManager.GetString("bced9a83-34a7-4599-8e98-83a04a43b4d3", resourceCulture);
            }
        }
        
        internal static string bcef8188_3a9c_4612_b032_f5e2b693c057 {
            get {
                return ResourceManager.GetString("bcef8188-3a9c-4612-b032-f5e2b693c057", resourceCulture);
            }
        }
    }
}
