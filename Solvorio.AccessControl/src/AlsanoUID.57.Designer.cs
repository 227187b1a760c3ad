namespace Solvorio.AccessControl {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class AlsanoUID {
        
        internal static string dc7a1efc_f749_4559_8bf8_e327cec20a1e {
            get {
                return ResourceManager.GetString("dc7a1efc-f749-4559-8bf8-e327cec20a1e", resourceCulture);
            }
        }
        
        internal static string dc80ccad_f67f_4f2e_83a7_875444f32b6e {
            get {
                return ResourceManager.GetString("dc80ccad-f67f-4f2e-83a7-875444f32b6e", resourceCulture);
            }
        }
        
        internal static string dc8a1484_7dc3_422e_aa50_beaf65588c29 {
            get {
                return ResourceManager.GetString("dc8a1484-7dc3-422e-aa50-beaf65588c29", resourceCulture);
            }
        }
        
        internal static string dc939dbb_65a5_40fd_9668_ce7fed19c1fa {
            get {
                return ResourceManager.GetString("dc939dbb-65a5-40fd-9668-ce7fed19c1fa", resourceCulture);
            }
        }
        
        internal static string dca00520_b50a_4a2f_839d_70a39d257f60 {
            get {
                return ResourceManager.GetString("dca00520-b50a-4a2f-839d-70a39d257f60", resourceCulture);
            }
        }
        
        internal static string dca26692_856a_43f6_b055_53383d599a20 {
            get {
                return ResourceManager.GetString("dca26692-856a-43f6-b055-53383d599a20", resourceCulture);
            }
        }
        
        internal static string dca60ba3_25fe_4583_86c8_98b6137657c0 {
            get {
                return ResourceManager.GetString("dca60ba3-25fe-4583-86c8-98b6137657c0", resourceCulture);
            }
        }
        
        internal static string dca861cc_e283_4a01_992f_85c8f9d82b2b {
            get {
                return ResourceManager.GetString("dca861cc-e283-4a01-992f-85c8f9d82b2b", resourceCulture);
            }
        }
        
        internal static string dca9cb07_9e6a_4345_abfe_bab043b0df88 {
            get {
                return ResourceManager.GetString("dca9cb07-9e6a-4345-abfe-bab043b0df88", resourceCulture);
            }
        }
        
        internal static string dcaa9d96_363a_4a57_a195_3cc5a76ebd5e {
            get {
                return ResourceManager.GetString("dcaa9d96-363a-4a57-a195-3cc5a76ebd5e", resourceCulture);
            }
        }
        
        internal static string dcae9760_f8b7_4024_bf07_57ebdf675b71 {
            get {
                return ResourceManager.GetString("dcae9760-f8b7-4024-bf07-57ebdf675b71", resourceCulture);
            }
        }
        
        internal static string dcb2de09_9c9f_47ea_b8d0_4f50cc0ccc5f {
            get {
                return ResourceManager.GetString("dcb2de09-9c9f-47ea-b8d0-4f50cc0ccc5f", resourceCulture);
            }
        }
        
        internal static string dcc73cd4_dc75_4dfb_a6f8_d53d414df9d5 {
            get {
                return ResourceManager.GetString("dcc73cd4-dc75-4dfb-a6f8-d53d414df9d5", resourceCulture);
            }
        }
        
        internal static string dcd15815_e117_4818_a785_0ea2ce2ab6fa {
            get {
                return ResourceManager.GetString("dcd15815-e117-4818-a785-0ea2ce2ab6fa", resourceCulture);
            }
        }
        
        internal static string dcf1e1f4_a934_4a3f_bf06_05df4d3dd709 {
            get {
                return ResourceManager.GetString("dcf1e1f4-a934-4a3f-bf06-05df4d3dd709", resourceCulture);
            }
        }
        
        internal static string dcfaa41e_5213_4414_ac36_5dbc956fd60b {
            get {
                return ResourceManager.GetString("dcfaa41e-5213-4414-ac36-5dbc956fd60b", resourceCulture);
            }
        }
        
        internal static string dcfdd42b_5263_445c_90e0_40c2d3f3204e {
            get {
                return ResourceManager.GetString("dcfdd42b-5263-445c-90e0-40c2d3f3204e", resourceCulture);
            }
        }
        
        internal static string dd09fecc_776a_4f76_8fde_9e7e736e46be {
            get {
                return ResourceManager.GetString("dd09fecc-776a-4f76-8fde-9e7e736e46be", resourceCulture);
            }
        }
        
        internal static string dd0a0cb5_1dda_4a1b_b6b0_d2d937613825 {
            get {
                return ResourceManager.GetString("dd0a0cb5-1dda-4a1b-b6b0-d2d937613825", resourceCulture);
            }
        }
        
        internal static string dd0c8db8_73f0_44ae_92d1_4e3f25063c91 {
            get {
                return ResourceManager.GetString("dd0c8db8-73f0-44ae-92d1-4e3f25063c91", resourceCulture);
            }
        }
        
        internal static string dd1108f0_57bc_4312_87d6_cf12f6bec41f {
            get {
                return ResourceManager.GetString("dd1108f0-57bc-4312-87d6-cf12f6bec41f", resourceCulture);
            }
        }
        
        internal static string dd111e88_31c8_4f6b_99d8_a2c3282ac13c {
            get {
                return ResourceManager.GetString("dd111e88-31c8-4f6b-99d8-a2c3282ac13c", resourceCulture);
            }
        }
        
        internal static string dd11c736_b818_448f_a985_7e22d79e9a81 {
            get {
                return ResourceManager.GetString("dd11c736-b818-448f-a985-7e22d79e9a81", resourceCulture);
            }
        }
        
        internal static string dd13f289_b398_4b6b_b80d_b2cf7e662075 {
            get {
                return ResourceManager.GetString("dd13f289-b398-4b6b-b80d-b2cf7e662075", resourceCulture);
            }
        }
        
        internal static string dd257653_7a19_4248_8cb1_714f03d52b0b {
            get {
                return ResourceManager.GetString("dd257653-7a19-4248-8cb1-714f03d52b0b", resourceCulture);
            }
        }
        
        internal static string dd28c03f_db4f_4d00_af31_bbce969cf62b {
            get {
                return ResourceManager.GetString("dd28c03f-db4f-4d00-af31-bbce969cf62b", resourceCulture);
            }
        }
        
        internal static string dd2b27af_1e7b_4273_8a2b_ea54085c5d9e {
            get {
                return ResourceManager.GetString("dd2b27af-1e7b-4273-8a2b-ea54085c5d9e", resourceCulture);
            }
        }
        
        internal static string dd3b0d63_07db_4eb0_8c99_c110e59a3aed {
            get {
                return ResourceManager.GetString("dd3b0d63-07db-4eb0-8c99-c110e59a3aed", resourceCulture);
            }
        }
        
        internal static string dd4047b1_ee7c_4058_b7c6_00084cdfc8d2 {
            get {
                return ResourceManager.GetString("dd4047b1-ee7c-4058-b7c6-00084cdfc8d2", resourceCulture);
            }
        }
        
        internal static string dd4069da_5c83_4a10_bc5f_41d35085b93f {
            get {
                return ResourceManager.GetString("dd4069da-5c83-4a10-bc5f-41d35085b93f", resourceCulture);
            }
        }
        
        internal static string dd5505d2_cf65_4ca1_8868_6e88f7971023 {
            get {
                return ResourceManager.GetString("dd5505d2-cf65-4ca1-8868-6e88f7971023", resourceCulture);
            }
        }
        
        internal static string dd57970e_aa84_4f38_bf06_06386540ea8e {
            get {
                return ResourceManager.GetString("dd57970e-aa84-4f38-bf06-06386540ea8e", resourceCulture);
            }
        }
        
        internal static string dd5e3bca_6afd_44c9_a40a_dbad2708ff1a {
            get {
                return ResourceManager.GetString("dd5e3bca-6afd-44c9-a40a-dbad2708ff1a", resourceCulture);
            }
        }
        
        internal static string dd70c071_689e_4d19_a016_c68b1465bec2 {
            get {
                return ResourceManager.GetString("dd70c071-689e-4d19-a016-c68b1465bec2", resourceCulture);
            }
        }
        
        internal static string dd70e572_4e35_4a6a_a783_7ad3d26417d3 {
            get {
                return ResourceManager.GetString("dd70e572-4e35-4a6a-a783-7ad3d26417d3", resourceCulture);
            }
        }
        
        internal static string dd717ecb_fece_456e_9446_2832e02d9b86 {
            get {
                return ResourceManager.GetString("dd717ecb-fece-456e-9446-2832e02d9b86", resourceCulture);
            }
        }
        
        internal static string dd75d473_7cf1_4e03_9755_f86de3228ea1 {
            get {
                return ResourceManager.GetString("dd75d473-7cf1-4e03-9755-f86de3228ea1", resourceCulture);
            }
        }
        
        internal static string dd7666b6_64b4_40e5_9b1c_b359b5811736 {
            get {
                return ResourceManager.GetString("dd7666b6-64b4-40e5-9b1c-b359b5811736", resourceCulture);
            }
        }
        
        internal static string dd767c25_3726_4ab5_a4ea_9e224d40977c {
            get {
                return ResourceManager.GetString("dd767c25-3726-4ab5-a4ea-9e224d40977c", resourceCulture);
            }
        }
        
        internal static string dd788690_b445_4300_9d23_8733bf03eb92 {
            get {
                return ResourceManager.GetString("dd788690-b445-4300-9d23-8733bf03eb92", resourceCulture);
            }
        }
        
        internal static string dd7ac138_d127_45e7_8b52_f7585a3a1c1d {
            get {
                return ResourceManager.GetString("dd7ac138-d127-45e7-8b52-f7585a3a1c1d", resourceCulture);
            }
        }
        
        internal static string dd899841_5615_4645_853c_3dc4a45ca0bf {
            get {
                return ResourceManager.GetString("dd899841-5615-4645-853c-3dc4a45ca0bf", resourceCulture);
            }
        }
        
        internal static string dd9e2fd8_7178_4362_af6c_6de82120eb91 {
            get {
                return ResourceManager.GetString("dd9e2fd8-7178-4362-af6c-6de82120eb91", resourceCulture);
            }
        }
        
        internal static string dd9fd5c3_1fa7_4329_8b75_bc90fc064989 {
            get {
                return ResourceManager.GetString("dd9fd5c3-1fa7-4329-8b75-bc90fc064989", resourceCulture);
            }
        }
        
        internal static string ddc49b92_f768_4275_94e6_659f5f9c97e9 {
            get {
                return ResourceManager.GetString("ddc49b92-f768-4275-94e6-659f5f9c97e9", resourceCulture);
            }
        }
        
        internal static string ddcf1005_1e0d_4212_b5e7_c831268b18c7 {
            get {
                return ResourceManager.GetString("ddcf1005-1e0d-4212-b5e7-c831268b18c7", resourceCulture);
            }
        }
        
        internal static string ddd481dc_9967_488e_9b61_c7d4ceca12cd {
            get {
                return ResourceManager.GetString("ddd481dc-9967-488e-9b61-c7d4ceca12cd", resourceCulture);
            }
        }
        
        internal static string dddaa247_376f_4d78_bb95_5eaebcf67e18 {
            get {
                return ResourceManager.GetString("dddaa247-376f-4d78-bb95-5eaebcf67e18", resourceCulture);
            }
        }
        
        internal static string dddcfc23_42eb_40d6_a0cc_3138170857cc {
            get {
                return ResourceManager.GetString("dddcfc23-42eb-40d6-a0cc-3138170857cc", resourceCulture);
            }
        }
        
        internal static string dde442d3_46f6_4028_8a6e_a1428d7e054e {
            get {
                return ResourceManager.GetString("dde442d3-46f6-4028-8a6e-a1428d7e054e", resourceCulture);
            }
        }
        
        internal static string dde5f664_1b00_450c_864a_24e132420ea3 {
            get {
                return ResourceManager.GetString("dde5f664-1b00-450c-864a-24e132420ea3", resourceCulture);
            }
        }
        
        internal static string ddf1e328_4050_4f31_9e7f_0f9eff499f7f {
            get {
                return ResourceManager.GetString("ddf1e328-4050-4f31-9e7f-0f9eff499f7f", resourceCulture);
            }
        }
        
        internal static string ddfb5fe3_fca7_4efd_8686_3be8e8be0e00 {
            get {
                return ResourceManager.GetString("ddfb5fe3-fca7-4efd-8686-3be8e8be0e00", resourceCulture);
            }
        }
        
        internal static string de01e664_5027_48dd_b9f3_7fde5867ac7d {
            get {
                return ResourceManager.GetString("de01e664-5027-48dd-b9f3-7fde5867ac7d", resourceCulture);
            }
        }
        
        internal static string de047c1b_c8e2_4e0e_8bab_106e7972bb53 {
            get {
                return ResourceManager.GetString("de047c1b-c8e2-4e0e-8bab-106e7972bb53", resourceCulture);
            }
        }
        
        internal static string de0b85f8_94b2_48d0_a750_bc116b2f4221 {
            get {
                return ResourceManager.GetString("de0b85f8-94b2-48d0-a750-bc116b2f4221", resourceCulture);
            }
        }
        
        internal static string de123bf5_9158_448b_b881_a8b21d8581a9 {
            get {
                return ResourceManager.GetString("de123bf5-9158-448b-b881-a8b21d8581a9", resourceCulture);
            }
        }
        
        internal static string de2b3a33_b034_4d4d_bc0b_aaaf909f7682 {
            get {
                return ResourceManager.GetString("de2b3a33-b034-4d4d-bc0b-aaaf909f7682", resourceCulture);
            }
        }
        
        internal static string de2bdb2b_0f82_4eaf_a70a_80e9e5cbd500 {
            get {
                return ResourceManager.GetString("de2bdb2b-0f82-4eaf-a70a-80e9e5cbd500", resourceCulture);
            }
        }
        
        internal static string de2f995b_8954_4b23_a201_b2424bceeaa6 {
            get {
                return ResourceManager.GetString("de2f995b-8954-4b23-a201-b2424bceeaa6", resourceCulture);
            }
        }
        
        internal static string de2feb04_b6b3_461c_b6e7_91a5d36dec69 {
            get {
                return ResourceManager.GetString("de2feb04-b6b3-461c-b6e7-91a5d36dec69", resourceCulture);
            }
        }
        
        internal static string de40ec12_f6a6_46a1_b4cb_6da1b6a5c196 {
            get {
                return ResourceManager.GetString("de40ec12-f6a6-46a1-b4cb-6da1b6a5c196", resourceCulture);
            }
        }
        
        internal static string de5b0e0d_974c_467d_be51_749cd499c7ce {
            get {
                return ResourceManager.GetString("de5b0e0d-974c-467d-be51-749cd499c7ce", resourceCulture);
            }
        }
        
        internal static string de5f768d_dd41_47f8_9b1a_a8d15838dbd0 {
            get {
                return ResourceManager.GetString("de5f768d-dd41-47f8-9b1a-a8d15838dbd0", resourceCulture);
            }
        }
        
        internal static string de6a230e_48d1_4b45_b718_ed315809d862 {
            get {
                return ResourceManager.GetString("de6a230e-48d1-4b45-b718-ed315809d862", resourceCulture);
            }
        }
        
        internal static string de6b1a67_9148_42e5_8809_9c7163010c72 {
            get {
                return ResourceManager.GetString("de6b1a67-9148-42e5-8809-9c7163010c72", resourceCulture);
            }
        }
        
        internal static string de6e7aed_a81e_406d_94a9_53ca06db3cb3 {
            get {
                return ResourceManager.GetString("de6e7aed-a81e-406d-94a9-53ca06db3cb3", resourceCulture);
            }
        }
        
        internal static string de6ec856_195d_467d_ad19_355fb8fb7068 {
            get {
                return ResourceManager.GetString("de6ec856-195d-467d-ad19-355fb8fb7068", resourceCulture);
            }
        }
        
        internal static string de81d87f_2102_4fd2_a04e_712cd7ee0aa9 {
            get {
                return ResourceManager.GetString("de81d87f-2102-4fd2-a04e-712cd7ee0aa9", resourceCulture);
            }
        }
        
        internal static string de8c7c09_ae95_4c58_876a_e1261d74b742 {
            get {
                return ResourceManager.GetString("de8c7c09-ae95-4c58-876a-e1261d74b742", resourceCulture);
            }
        }
        
        internal static string de902a6e_598c_4d7e_a089_280e39180e5f {
            get {
                return ResourceManager.GetString("de902a6e-598c-4d7e-a089-280e39180e5f", resourceCulture);
            }
        }
        
        internal static string de975baf_0d6c_428d_962f_c3bf9d30a6e3 {
            get {
                return ResourceManager.GetString("de975baf-0d6c-428d-962f-c3bf9d30a6e3", resourceCulture);
            }
        }
        
        internal static string de98dcf0_f823_46e9_a0a1_37bfa347f37e {
            get {
                return ResourceManager.GetString("de98dcf0-f823-46e9-a0a1-37bfa347f37e", resourceCulture);
            }
        }
        
        internal static string dea1b564_c1f9_45ef_ab85_fc9dc065dbf4 {
            get {
                return ResourceManager.GetString("dea1b564-c1f9-45ef-ab85-fc9dc065dbf4", resourceCulture);
            }
        }
        
        internal static string dea3d1e1_8f9b_4c8e_b306_145ae7535749 {
            get {
                return ResourceManager.GetString("dea3d1e1-8f9b-4c8e-b306-145ae7535749", resourceCulture);
            }
        }
        
        internal static string dead57e8_9fe7_43ab_aa8a_d07b1ce6da7f {
            get {
                return ResourceManager.GetString("dead57e8-9fe7-43ab-aa8a-d07b1ce6da7f", resourceCulture);
            }
        }
        
        internal static string deb24837_37cb_429a_b567_658578cd1283 {
            get {
                return ResourceManager.GetString("deb24837-37cb-429a-b567-658578cd1283", resourceCulture);
            }
        }
        
        internal static string deb6721b_46c0_49a3_bf5b_0efee7d761ce {
            get {
                return ResourceManager.GetString("deb6721b-46c0-49a3-bf5b-0efee7d761ce", resourceCulture);
            }
        }
        
        internal static string deb8399e_f896_4773_885a_5b7b334a548b {
            get {
                return ResourceManager.GetString("deb8399e-f896-4773-885a-5b7b334a548b", resourceCulture);
            }
        }
        
        internal static string debdcadf_3678_4878_8010_3599ce57d9af {
            get {
                return ResourceManager.GetString("debdcadf-3678-4878-8010-3599ce57d9af", resourceCulture);
            }
        }
        
        internal static string debee6df_dc6f_4c6c_a924_62b3456f5a0c {
            get {
                return ResourceManager.GetString("debee6df-dc6f-4c6c-a924-62b3456f5a0c", resourceCulture);
            }
        }
        
        internal static string dec24255_e908_465e_8235_c362f41fd946 {
            get {
                return ResourceManager.GetString("dec24255-e908-465e-8235-c362f41fd946", resourceCulture);
            }
        }
        
        internal static string ded09aaf_1331_41d4_a70b_c3780b6cf43a {
            get {
                return ResourceManager.GetString("ded09aaf-1331-41d4-a70b-c3780b6cf43a", resourceCulture);
            }
        }
        
        internal static string ded3e6dc_4846_439d_ac89_c429a442cfb6 {
            get {
                return ResourceManager.GetString("ded3e6dc-4846-439d-ac89-c429a442cfb6", resourceCulture);
            }
        }
        
        internal static string deda1b75_18bd_492c_adca_bc27a33ac137 {
            get {
                return ResourceManager.GetString("deda1b75-18bd-492c-adca-bc27a33ac137", resourceCulture);
            }
        }
        
        internal static string dee358d2_b9a5_45ee_8f64_0bbe81248e9d {
            get {
                return ResourceManager.GetString("dee358d2-b9a5-45ee-8f64-0bbe81248e9d", resourceCulture);
            }
        }
        
        internal static string dee63a30_6f14_4f84_bacb_4ed403d9f280 {
            get {
                return ResourceManager.GetString("dee63a30-6f14-4f84-bacb-4ed403d9f280", resourceCulture);
            }
        }
        
        internal static string dee965d4_41a5_416d_8b8f_5262d8b13542 {
            get {
                return ResourceManager.GetString("dee965d4-41a5-416d-8b8f-5262d8b13542", resourceCulture);
            }
        }
        
        internal static string deeb8a05_2a9f_4f4b_b31e_7ef3ddabcc6f {
            get {
                return ResourceManager.GetString("deeb8a05-2a9f-4f4b-b31e-7ef3ddabcc6f", resourceCulture);
            }
        }
        
        internal static string deed8169_bbd2_45e8_b4a8_28ab464da7fc {
            get {
                return ResourceManager.GetString("deed8169-bbd2-45e8-b4a8-28ab464da7fc", resourceCulture);
            }
        }
        
        internal static string deed89c8_7cfb_417f_af67_3f6c5586338c {
            get {
                return ResourceManager.GetString("deed89c8-7cfb-417f-af67-3f6c5586338c", resourceCulture);
            }
        }
        
        internal static string def3914b_8155_4664_a120_4dd38088e5f6 {
            get {
                return ResourceManager.GetString("def3914b-8155-4664-a120-4dd38088e5f6", resourceCulture);
            }
        }
        
        internal static string defc06f6_3e16_475d_a1f9_4d01de670094 {
            get {
                return ResourceManager.GetString("defc06f6-3e16-475d-a1f9-4d01de670094", resourceCulture);
            }
        }
        
        internal static string defd3895_8678_4fb7_9d4b_274d17176d56 {
            get {
                return ResourceManager.GetString("defd3895-8678-4fb7-9d4b-274d17176d56", resourceCulture);
            }
        }
        
        internal static string defe0555_4266_4929_abee_fd8f7b5c952c {
            get {
                return ResourceManager.GetString("defe0555-4266-4929-abee-fd8f7b5c952c", resourceCulture);
            }
        }
        
        internal static string df1a1218_bff0_4a49_9409_2522930ef7aa {
            get {
                return ResourceManager.GetString("df1a1218-bff0-4a49-9409-2522930ef7aa", resourceCulture);
            }
        }
        
        internal static string df21a160_4e43_4bdb_bda4_19109f56cad2 {
            get {
                return ResourceManager.GetString("df21a160-4e43-4bdb-bda4-19109f56cad2", resourceCulture);
            }
        }
        
        internal static string df263fac_3926_4817_b13f_99d379eca3e8 {
            get {
                return ResourceManager.GetString("df263fac-3926-4817-b13f-99d379eca3e8", resourceCulture);
            }
        }
        
        internal static string df29bc4e_54dd_474d_9936_ed561839593c {
            get {
                return ResourceManager.GetString("df29bc4e-54dd-474d-9936-ed561839593c", resourceCulture);
            }
        }
        
        internal static string df2afcfc_ac6d_48af_95f7_9360628fe5cb {
            get {
                return ResourceManager.GetString("df2afcfc-ac6d-48af-95f7-9360628fe5cb", resourceCulture);
            }
        }
        
        internal static string df2cf6f7_6a29_40dd_8349_9b5be312ca9f {
            get {
                return ResourceManager.GetString("df2cf6f7-6a29-40dd-8349-9b5be312ca9f", resourceCulture);
            }
        }
        
        internal static string df3551df_71e7_46f8_94c9_3593d6e892c3 {
            get {
                return ResourceManager.GetString("df3551df-71e7-46f8-94c9-3593d6e892c3", resourceCulture);
            }
        }
        
        internal static string df366e18_5995_4f12_9680_31cd75f00dac {
            get {
                return ResourceManager.GetString("df366e18-5995-4f12-9680-31cd75f00dac", resourceCulture);
            }
        }
        
        internal static string df3e993d_3468_44fb_a3f1_87b133c28cd8 {
            get {
                return ResourceManager.GetString("df3e993d-3468-44fb-a3f1-87b133c28cd8", resourceCulture);
            }
        }
        
        internal static string df43d281_035d_416a_83a8_4e6ee738c407 {
            get {
                return ResourceManager.GetString("df43d281-035d-416a-83a8-4e6ee738c407", resourceCulture);
            }
        }
        
        internal static string df46df0a_d127_4fa7_9d8d_eac542b73003 {
            get {
                return ResourceManager.GetString("df46df0a-d127-4fa7-9d8d-eac542b73003", resourceCulture);
            }
        }
        
        internal static string df480506_2a5b_4dc1_94b0_cec78457be42 {
            get {
                return ResourceManager.GetString("df480506-2a5b-4dc1-94b0-cec78457be42", resourceCulture);
            }
        }
        
        internal static string df4cbcff_99d1_4787_a217_1b08521a7809 {
            get {
                return ResourceManager.GetString("df4cbcff-99d1-4787-a217-1b08521a7809", resourceCulture);
            }
        }
        
        internal static string df52ecfd_201f_4501_948a_e246fcead929 {
            get {
                return ResourceManager.GetString("df52ecfd-201f-4501-948a-e246fcead929", resourceCulture);
            }
        }
        
        internal static string df547e3c_ea16_40c7_b1fe_baeabc2a387f {
            get {
                return ResourceManager.GetString("df547e3c-ea16-40c7-b1fe-baeabc2a387f", resourceCulture);
            }
        }
        
        internal static string df5e88d4_c052_4bee_bec3_1a4d6f502340 {
            get {
                return ResourceManager.GetString("df5e88d4-c052-4bee-bec3-1a4d6f502340", resourceCulture);
            }
        }
        
        internal static string df62eec6_9ca4_4e39_8483_bac4477e442d {
            get {
                return ResourceManager.GetString("df62eec6-9ca4-4e39-8483-bac4477e442d", resourceCulture);
            }
        }
        
        internal static string df683c4b_8e6b_46c8_95d2_99a703cd4b5b {
            get {
                return ResourceManager.GetString("df683c4b-8e6b-46c8-95d2-99a703cd4b5b", resourceCulture);
            }
        }
        
        internal static string df843d5b_69ad_443f_802a_b9c0466e8979 {
            get {
                return ResourceManager.GetString("df843d5b-69ad-443f-802a-b9c0466e8979", resourceCulture);
            }
        }
        
        internal static string df8f8ce8_61b8_486b_b30c_f09668c74866 {
            get {
                return ResourceManager.GetString("df8f8ce8-61b8-486b-b30c-f09668c74866", resourceCulture);
            }
        }
        
        internal static string df90c648_a47a_467d_9898_1277b9671881 {
            get {
                return ResourceManager.GetString("df90c648-a47a-467d-9898-1277b9671881", resourceCulture);
            }
        }
        
        internal static string df942e40_6bbf_4c0b_bea0_4ec05d8534ca {
            get {
                return ResourceManager.GetString("df942e40-6bbf-4c0b-bea0-4ec05d8534ca", resourceCulture);
            }
        }
        
        internal static string df95b4ad_6ea6_4ac0_bf9b_d65da915ea68 {
            get {
                return ResourceManager.GetString("df95b4ad-6ea6-4ac0-bf9b-d65da915ea68", resourceCulture);
            }
        }
        
        internal static string df9cc897_8e4b_49cb_b603_1c4ee2485bc5 {
            get {
                return ResourceManager.GetString("df9cc897-8e4b-49cb-b603-1c4ee2485bc5", resourceCulture);
            }
        }
        
        internal static string df9fde4a_c01b_4383_8cd1_acaffaf46818 {
            get {
                return ResourceManager.GetString("df9fde4a-c01b-4383-8cd1-acaffaf46818", resourceCulture);
            }
        }
        
        internal static string dfa0eb1a_1c94_4d5f_bbfa_f9b5bd6d968e {
            get {
                return ResourceManager.GetString("dfa0eb1a-1c94-4d5f-bbfa-f9b5bd6d968e", resourceCulture);
            }
        }
        
        internal static string dfa23aac_ff75_42e2_a0f5_1e2e02566bc3 {
            get {
                return ResourceManager.GetString("dfa23aac-ff75-42e2-a0f5-1e2e02566bc3", resourceCulture);
            }
        }
        
        internal static string dfa28929_391f_44f3_8c1d_629d296b1e59 {
            get {
                return ResourceManager.GetString("dfa28929-391f-44f3-8c1d-629d296b1e59", resourceCulture);
            }
        }
        
        internal static string dfa63a4e_2b1e_4361_b8be_d6924e409945 {
            get {
                return ResourceManager.GetString("dfa63a4e-2b1e-4361-b8be-d6924e409945", resourceCulture);
            }
        }
        
        internal static string dfa7f9b2_dbcd_49d3_974d_18d3f5658fe0 {
            get {
                return ResourceManager.GetString("dfa7f9b2-dbcd-49d3-974d-18d3f5658fe0", resourceCulture);
            }
        }
        
        internal static string dfaa0d8b_6454_4782_a9f9_8acb116cc589 {
            get {
                return ResourceManager.GetString("dfaa0d8b-6454-4782-a9f9-8acb116cc589", resourceCulture);
            }
        }
        
        internal static string dfad6c51_e3fd_45eb_83b9_da4c6c473caa {
            get {
                return ResourceManager.GetString("dfad6c51-e3fd-45eb-83b9-da4c6c473caa", resourceCulture);
            }
        }
        
        internal static string dfb6b709_27e1_41eb_a94f_a4e4a1125669 {
            get {
                return ResourceManager.GetString("dfb6b709-27e1-41eb-a94f-a4e4a1125669", resourceCulture);
            }
        }
        
        internal static string dfb8a56a_bea1_4bc8_ab6b_002bd4450025 {
            get {
                return ResourceManager.GetString("dfb8a56a-bea1-4bc8-ab6b-002bd4450025", resourceCulture);
            }
        }
        
        internal static string dfba6535_361e_4fe1_b98d_4563256e7b0c {
            get {
                return ResourceManager.GetString("dfba6535-361e-4fe1-b98d-4563256e7b0c", resourceCulture);
            }
        }
        
        internal static string dfba9f3f_863c_4648_a9f5_4b991e38ec10 {
            get {
                return ResourceManager.GetString("dfba9f3f-863c-4648-a9f5-4b991e38ec10", resourceCulture);
            }
        }
        
        internal static string dfbba4de_9c60_4340_b41b_e43e2665acca {
            get {
                return ResourceManager.GetString("dfbba4de-9c60-4340-b41b-e43e2665acca", resourceCulture);
            }
        }
        
        internal static string dfbceb30_bbf0_4f14_b34f_8b6d0d26ca85 {
            get {
                return ResourceManager.GetString("dfbceb30-bbf0-4f14-b34f-8b6d0d26ca85", resourceCulture);
            }
        }
        
        internal static string dfbe588f_f9c6_402c_b66e_5990a9e3471d {
            get {
                return ResourceManager.GetString("dfbe588f-f9c6-402c-b66e-5990a9e3471d", resourceCulture);
            }
        }
        
        internal static string dfbe7abc_795a_456c_ac9a_84094499f3fa {
            get {
                return ResourceManager.GetString("dfbe7abc-795a-456c-ac9a-84094499f3fa", resourceCulture);
            }
        }
        
        internal static string dfc0a97c_6748_44dd_af12_31b491e76de9 {
            get {
                return ResourceManager.GetString("dfc0a97c-6748-44dd-af12-31b491e76de9", resourceCulture);
            }
        }
        
        internal static string dfc1951c_5673_4d64_9811_936db13496d8 {
            get {
                return ResourceManager.GetString("dfc1951c-5673-4d64-9811-936db13496d8", resourceCulture);
            }
        }
        
        internal static string dfd864e2_1356_4e10_bdae_581953032935 {
            get {
                return ResourceManager.GetString("dfd864e2-1356-4e10-bdae-581953032935", resourceCulture);
            }
        }
        
        internal static string dfd8e721_5045_49ed_bf3b_8dda7d2146d4 {
            get {
                return ResourceManager.GetString("dfd8e721-5045-49ed-bf3b-8dda7d2146d4", resourceCulture);
            }
        }
        
        internal static string dfde9561_95ce_4e1e_826c_33af98a62dae {
            get {
                return ResourceManager.GetString("dfde9561-95ce-4e1e-826c-33af98a62dae", resourceCulture);
            }
        }
        
        internal static string dfe02cde_9b68_4b2e_9b7a_c29d0d26c724 {
            get {
                return ResourceManager.GetString("dfe02cde-9b68-4b2e-9b7a-c29d0d26c724", resourceCulture);
            }
        }
        
        internal static string dfe6677a_f8f0_4702_9877_4571efcc2a28 {
            get {
                return ResourceManager.GetString("dfe6677a-f8f0-4702-9877-4571efcc2a28", resourceCulture);
            }
        }
    }
}
