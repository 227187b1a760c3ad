namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        internal static string _3971a76e_9d4b_424d_b779_da8d97da1f4d {
            get {
                return ResourceManager.GetString("3971a76e-9d4b-424d-b779-da8d97da1f4d", resourceCulture);
            }
        }
        internal static string _397a9782_85fe_4e1a_bd4d_831039ae5d30 {
            get {
                return ResourceManager.GetString("397a9782-85fe-4e1a-bd4d-831039ae5d30", resourceCulture);
            }
        }
        internal static string _397afca8_8d1c_4bcc_83a9_7c496fcf1942 {
            get {
                return ResourceManager.GetString("397afca8-8d1c-4bcc-83a9-7c496fcf1942", resourceCulture);
            }
        }
        internal static string _397afcbf_8ce7_4bb4_a41a_c42078ce803a {
            get {
                return ResourceManager.GetString("397afcbf-8ce7-4bb4-a41a-c42078ce803a", resourceCulture);
            }
        }
        internal static string _3984b675_4c24_4fc5_827d_40f8190ccb43 {
            get {
                return ResourceManager.GetString("3984b675-4c24-4fc5-827d-40f8190ccb43", resourceCulture);
            }
        }
        internal static string _3989e184_9840_419b_9c49_8882cd257747 {
            get {
                return ResourceManager.GetString("3989e184-9840-419b-9c49-8882cd257747", resourceCulture);
            }
        }
        internal static string _3990ed69_8f7b_4a21_8eb2_b52c27f4fea5 {
            get {
                return ResourceManager.GetString("3990ed69-8f7b-4a21-8eb2-b52c27f4fea5", resourceCulture);
            }
        }
        internal static string _3994b5cd_b84c_4b5f_83a3_3b5a8dc332c8 {
            get {
                return ResourceManager.GetString("3994b5cd-b84c-4b5f-83a3-3b5a8dc332c8", resourceCulture);
            }
        }
        internal static string _399951b6_18ae_4d26_a062_8731ead538e2 {
            get {
                return ResourceManager.GetString("399951b6-18ae-4d26-a062-8731ead538e2", resourceCulture);
            }
        }
        internal static string _39a49e4a_ef5a_43b9_ae81_b1a55fac94a5 {
            get {
                return ResourceManager.GetString("39a49e4a-ef5a-43b9-ae81-b1a55fac94a5", resourceCulture);
            }
        }
        internal static string _39b0b4b5_e5b1_4883_ac6e_c4e8298aa030 {
            get {
                return ResourceManager.GetString("39b0b4b5-e5b1-4883-ac6e-c4e8298aa030", resourceCulture);
            }
        }
        internal static string _39b10e57_2ed9_46f1_aede_435786a779d2 {
            get {
                return ResourceManager.GetString("39b10e57-2ed9-46f1-aede-435786a779d2", resourceCulture);
            }
        }
        internal static string _39b43916_94c9_47e2_ae93_b7018a48fa3a {
            get {
                return ResourceManager.GetString("39b43916-94c9-47e2-ae93-b7018a48fa3a", resourceCulture);
            }
        }
        internal static string _39b4785a_4608_4a4e_ba83_ad1996331b72 {
            get {
                return ResourceManager.GetString("39b4785a-4608-4a4e-ba83-ad1996331b72", resourceCulture);
            }
        }
        internal static string _39b878f1_70bf_4eeb_b7a4_6b65e3d14f71 {
            get {
                return ResourceManager.GetString("39b878f1-70bf-4eeb-b7a4-6b65e3d14f71", resourceCulture);
            }
        }
        internal static string _39c0a5bb_8b92_49db_b1b4_e42e490c3491 {
            get {
                return ResourceManager.GetString("39c0a5bb-8b92-49db-b1b4-e42e490c3491", resourceCulture);
            }
        }
        internal static string _39d20bba_4de2_4519_a901_806633fa3189 {
            get {
                return ResourceManager.GetString("39d20bba-4de2-4519-a901-806633fa3189", resourceCulture);
            }
        }
        internal static string _39d3b752_93ec_40c5_a43e_41e6aa925ced {
            get {
                return ResourceManager.GetString("39d3b752-93ec-40c5-a43e-41e6aa925ced", resourceCulture);
            }
        }
        internal static string _39d58174_7463_4671_900e_fb7780b55dd8 {
            get {
                return ResourceManager.GetString("39d58174-7463-4671-900e-fb7780b55dd8", resourceCulture);
            }
        }
        internal static string _39d692a7_ab8c_4940_ab5f_ef79e0db2a56 {
            get {
                return ResourceManager.GetString("39d692a7-ab8c-4940-ab5f-ef79e0db2a56", resourceCulture);
            }
        }
        internal static string _39e2620c_f875_4bd6_8902_791b6eff6f39 {
            get {
                return ResourceManager.GetString("39e2620c-f875-4bd6-8902-791b6eff6f39", resourceCulture);
            }
        }
        internal static string _39efcc6b_1d27_44ec_b462_6c38dd72723d {
            get {
                return ResourceManager.GetString("39efcc6b-1d27-44ec-b462-6c38dd72723d", resourceCulture);
            }
        }
        internal static string _39f22077_0fc5_400c_bbf3_29d234f0c62f {
            get {
                return ResourceManager.GetString("39f22077-0fc5-400c-bbf3-29d234f0c62f", resourceCulture);
            }
        }
        internal static string _39f99e1e_8428_4643_953f_5f0a5709c998 {
            get {
                return ResourceManager.GetString("39f99e1e-8428-4643-953f-5f0a5709c998", resourceCulture);
            }
        }
        internal static string _3a0aa787_22f6_4257_b206_75d2bf0fdaed {
            get {
                return ResourceManager.GetString("3a0aa787-22f6-4257-b206-75d2bf0fdaed", resourceCulture);
            }
        }
        internal static string _3a13f588_911b_451e_80b9_d2d4cd5ec74d {
            get {
                return ResourceManager.GetString("3a13f588-911b-451e-80b9-d2d4cd5ec74d", resourceCulture);
            }
        }
        internal static string _3a1d6c81_ee75_42a1_8fee_917b706aeba4 {
            get {
                return ResourceManager.GetString("3a1d6c81-ee75-42a1-8fee-917b706aeba4", resourceCulture);
            }
        }
        internal static string _3a20f62e_adb1_4e94_b002_d4ae93061180 {
            get {
                return ResourceManager.GetString("3a20f62e-adb1-4e94-b002-d4ae93061180", resourceCulture);
            }
        }
        internal static string _3a27694e_8c3f_42eb_b3e4_10b2a5e46120 {
            get {
                return ResourceManager.GetString("3a27694e-8c3f-42eb-b3e4-10b2a5e46120", resourceCulture);
            }
        }
        internal static string _3a2c2985_892f_46d4_bf04_be50dd14512c {
            get {
                return ResourceManager.GetString("3a2c2985-892f-46d4-bf04-be50dd14512c", resourceCulture);
            }
        }
        internal static string _3a3972d0_c94a_4a49_82de_1c3aab2ba179 {
            get {
                return ResourceManager.GetString("3a3972d0-c94a-4a49-82de-1c3aab2ba179", resourceCulture);
            }
        }
        internal static string _3a3b2742_b187_42f2_9aa2_88080cfccfe5 {
            get {
                return ResourceManager.GetString("3a3b2742-b187-42f2-9aa2-88080cfccfe5", resourceCulture);
            }
        }
        internal static string _3a3bcd52_3c83_412e_9caf_cde47fa7d948 {
            get {
                return ResourceManager.GetString("3a3bcd52-3c83-412e-9caf-cde47fa7d948", resourceCulture);
            }
        }
        internal static string _3a3d9cee_880b_40ef_a17d_ccd9cf829100 {
            get {
                return ResourceManager.GetString("3a3d9cee-880b-40ef-a17d-ccd9cf829100", resourceCulture);
            }
        }
        internal static string _3a433c48_97e5_4e6a_876e_2997d290d2fd {
            get {
                return ResourceManager.GetString("3a433c48-97e5-4e6a-876e-2997d290d2fd", resourceCulture);
            }
        }
        internal static string _3a4c71c3_0e76_4cc0_9cb2_d0081d98bfb7 {
            get {
                return ResourceManager.GetString("3a4c71c3-0e76-4cc0-9cb2-d0081d98bfb7", resourceCulture);
            }
        }
        internal static string _3a63b528_cbef_44d0_bf5f_0f3f5f968b57 {
            get {
                return ResourceManager.GetString("3a63b528-cbef-44d0-bf5f-0f3f5f968b57", resourceCulture);
            }
        }
        internal static string _3a715faa_d52e_45ba_bc05_5fb6af58b71a {
            get {
                return ResourceManager.GetString("3a715faa-d52e-45ba-bc05-5fb6af58b71a", resourceCulture);
            }
        }
        internal static string _3a735197_28b2_4e39_b569_92dc2ae3b935 {
            get {
                return ResourceManager.GetString("3a735197-28b2-4e39-b569-92dc2ae3b935", resourceCulture);
            }
        }
        internal static string _3a75c4ce_022b_4cb0_bd56_5ec118019681 {
            get {
                return ResourceManager.GetString("3a75c4ce-022b-4cb0-bd56-5ec118019681", resourceCulture);
            }
        }
        internal static string _3a82aaf4_e65b_4b16_b02c_52a79f9111e4 {
            get {
                return ResourceManager.GetString("3a82aaf4-e65b-4b16-b02c-52a79f9111e4", resourceCulture);
            }
        }
        internal static string _3a8a17b9_29a1_4346_86ca_0e468eb9421b {
            get {
                return ResourceManager.GetString("3a8a17b9-29a1-4346-86ca-0e468eb9421b", resourceCulture);
            }
        }
        internal static string _3a8c87b9_001e_4b75_8175_9abaa5c6fea6 {
            get {
                return ResourceManager.GetString("3a8c87b9-001e-4b75-8175-9abaa5c6fea6", resourceCulture);
            }
        }
        internal static string _3a980b38_c407_48e9_9b08_3249dd472be0 {
            get {
                return ResourceManager.GetString("3a980b38-c407-48e9-9b08-3249dd472be0", resourceCulture);
            }
        }
        internal static string _3a99c782_d99a_4d3c_a8f5_abd875a428e3 {
            get {
                return ResourceManager.GetString("3a99c782-d99a-4d3c-a8f5-abd875a428e3", resourceCulture);
            }
        }
        internal static string _3a9ece11_0903_42fb_95f1_88ae4ed70a78 {
            get {
                return ResourceManager.GetString("3a9ece11-0903-42fb-95f1-88ae4ed70a78", resourceCulture);
            }
        }
        internal static string _3aa6f30d_89d5_4563_958e_dbe6cd0cc1fc {
            get {
                return ResourceManager.GetString("3aa6f30d-89d5-4563-958e-dbe6cd0cc1fc", resourceCulture);
            }
        }
        internal static string _3ab35b14_1bc8_4f39_b751_6c410c4c3651 {
            get {
                return ResourceManager.GetString("3ab35b14-1bc8-4f39-b751-6c410c4c3651", resourceCulture);
            }
        }
        internal static string _3ab5d7fc_8742_4946_afe4_de3771c11fbd {
            get {
                return ResourceManager.GetString("3ab5d7fc-8742-4946-afe4-de3771c11fbd", resourceCulture);
            }
        }
        internal static string _3ab857cd_f206_4259_8cca_1e6565d15e1d {
            get {
                return ResourceManager.GetString("3ab857cd-f206-4259-8cca-1e6565d15e1d", resourceCulture);
            }
        }
        internal static string _3ab98c24_1b75_4839_ab46_8ec964d3c0ba {
            get {
                return ResourceManager.GetString("3ab98c24-1b75-4839-ab46-8ec964d3c0ba", resourceCulture);
            }
        }
        internal static string _3abcf725_e3f4_4aaf_9293_130224937278 {
            get {
                return ResourceManager.GetString("3abcf725-e3f4-4aaf-9293-130224937278", resourceCulture);
            }
        }
        internal static string _3ac545dc_4710_4e1c_bdbf_e094ed33a3a2 {
            get {
                return ResourceManager.GetString("3ac545dc-4710-4e1c-bdbf-e094ed33a3a2", resourceCulture);
            }
        }
        internal static string _3adba4b7_c20c_42be_b7cb_83a36a112628 {
            get {
                return ResourceManager.GetString("3adba4b7-c20c-42be-b7cb-83a36a112628", resourceCulture);
            }
        }
        internal static string _3ae3dde9_65cc_49d9_936c_7e875a04096e {
            get {
                return ResourceManager.GetString("3ae3dde9-65cc-49d9-936c-7e875a04096e", resourceCulture);
            }
        }
        internal static string _3af69119_44c7_41d5_bb09_245c912b5e91 {
            get {
                return ResourceManager.GetString("3af69119-44c7-41d5-bb09-245c912b5e91", resourceCulture);
            }
        }
        internal static string _3afbc9c7_ee30_494e_98dc_088f74c97c6e {
            get {
                return ResourceManager.GetString("3afbc9c7-ee30-494e-98dc-088f74c97c6e", resourceCulture);
            }
        }
        internal static string _3b063636_d59d_4157_a59e_f42b3bdbf6b0 {
            get {
                return ResourceManager.GetString("3b063636-d59d-4157-a59e-f42b3bdbf6b0", resourceCulture);
            }
        }
        internal static string _3b07b328_f1a9_424e_98d3_c7a29c5bbd43 {
            get {
                return ResourceManager.GetString("3b07b328-f1a9-424e-98d3-c7a29c5bbd43", resourceCulture);
            }
        }
        internal static string _3b0b45b5_7ae0_4079_b85b_a2a824449980 {
            get {
                return ResourceManager.GetString("3b0b45b5-7ae0-4079-b85b-a2a824449980", resourceCulture);
            }
        }
        internal static string _3b0c1edd_d54d_430c_bedc_9ce9bba80764 {
            get {
                return ResourceManager.GetString("3b0c1edd-d54d-430c-bedc-9ce9bba80764", resourceCulture);
            }
        }
        internal static string _3b0d002c_844e_4ad9_ba7f_fbee5ca6d884 {
            get {
                return ResourceManager.GetString("3b0d002c-844e-4ad9-ba7f-fbee5ca6d884", resourceCulture);
            }
        }
        internal static string _3b1207cf_ec62_47f7_a778_35ee556a9f04 {
            get {
                return ResourceManager.GetString("3b1207cf-ec62-47f7-a778-35ee556a9f04", resourceCulture);
            }
        }
        internal static string _3b1535b2_c47a_45c1_9859_5d05663a1f19 {
            get {
                return ResourceManager.GetString("3b1535b2-c47a-45c1-9859-5d05663a1f19", resourceCulture);
            }
        }
        internal static string _3b1c8b80_121c_4ded_a253_0b9da0b27925 {
            get {
                return ResourceManager.GetString("3b1c8b80-121c-4ded-a253-0b9da0b27925", resourceCulture);
            }
        }
        internal static string _3b239cd8_9c24_4b05_a40b_592a3de34652 {
            get {
                return ResourceManager.GetString("3b239cd8-9c24-4b05-a40b-592a3de34652", resourceCulture);
            }
        }
        internal static string _3b23a172_d742_4562_8d13_ba6259bdd74b {
            get {
                return ResourceManager.GetString("3b23a172-d742-4562-8d13-ba6259bdd74b", resourceCulture);
            }
        }
        internal static string _3b278219_b25e_48e0_8ef0_fc21fd689445 {
            get {
                return ResourceManager.GetString("3b278219-b25e-48e0-8ef0-fc21fd689445", resourceCulture);
            }
        }
        internal static string _3b2dc608_8b66_4fcc_bc97_66a02361553e {
            get {
                return ResourceManager.GetString("3b2dc608-8b66-4fcc-bc97-66a02361553e", resourceCulture);
            }
        }
        internal static string _3b330180_d6d4_4aea_be9e_70cbb948de60 {
            get {
                return ResourceManager.GetString("3b330180-d6d4-4aea-be9e-70cbb948de60", resourceCulture);
            }
        }
        internal static string _3b336c47_9fb4_4c82_9219_ec6b9c462f9b {
            get {
                return ResourceManager.GetString("3b336c47-9fb4-4c82-9219-ec6b9c462f9b", resourceCulture);
            }
        }
        internal static string _3b5c687a_23c6_462d_94cb_b1a3f6d739e7 {
            get {
                return ResourceManager.GetString("3b5c687a-23c6-462d-94cb-b1a3f6d739e7", resourceCulture);
            }
        }
        internal static string _3b6315f3_e794_4c38_a257_d3065d1d53cc {
            get {
                return ResourceManager.GetString("3b6315f3-e794-4c38-a257-d3065d1d53cc", resourceCulture);
            }
        }
        internal static string _3b6b2b42_fb5b_48ac_80ec_abee1be82988 {
            get {
                return ResourceManager.GetString("3b6b2b42-fb5b-48ac-80ec-abee1be82988", resourceCulture);
            }
        }
        internal static string _3b6ea104_2765_418c_a328_083a13e802c3 {
            get {
                return ResourceManager.GetString("3b6ea104-2765-418c-a328-083a13e802c3", resourceCulture);
            }
        }
        internal static string _3b7070a9_c1d1_487d_86fb_de046d9df9b5 {
            get {
                return ResourceManager.GetString("3b7070a9-c1d1-487d-86fb-de046d9df9b5", resourceCulture);
            }
        }
        internal static string _3b70fc4a_30c9_4cb6_bd3f_d3e9f0d96872 {
            get {
                return ResourceManager.GetString("3b70fc4a-30c9-4cb6-bd3f-d3e9f0d96872", resourceCulture);
            }
        }
        internal static string _3b76cb37_7248_4d02_9c01_f674cf448e19 {
            get {
                return ResourceManager.GetString("3b76cb37-7248-4d02-9c01-f674cf448e19", resourceCulture);
            }
        }
        internal static string _3b8580a6_845e_4b80_8696_35a1ea94a721 {
            get {
                return ResourceManager.GetString("3b8580a6-845e-4b80-8696-35a1ea94a721", resourceCulture);
            }
        }
        internal static string _3b891f56_4486_4b4e_b947_9442fdfd0f9c {
            get {
                return ResourceManager.GetString("3b891f56-4486-4b4e-b947-9442fdfd0f9c", resourceCulture);
            }
        }
        internal static string _3b958aaf_a35a_4a48_9e27_c916b1d52f00 {
            get {
                return ResourceManager.GetString("3b958aaf-a35a-4a48-9e27-c916b1d52f00", resourceCulture);
            }
        }
        internal static string _3b98dd66_46ea_4013_9fad_0527c6b9e76a {
            get {
                return ResourceManager.GetString("3b98dd66-46ea-4013-9fad-0527c6b9e76a", resourceCulture);
            }
        }
        internal static string _3b9d44df_922d_44ea_b183_74ea3a6bc588 {
            get {
                return ResourceManager.GetString("3b9d44df-922d-44ea-b183-74ea3a6bc588", resourceCulture);
            }
        }
        internal static string _3babfbd8_d00b_4ae4_babc_ddbb98ae8531 {
            get {
                return ResourceManager.GetString("3babfbd8-d00b-4ae4-babc-ddbb98ae8531", resourceCulture);
            }
        }
        internal static string _3bafa77e_dde4_4288_a866_c75d1603a4c1 {
            get {
                return ResourceManager.GetString("3bafa77e-dde4-4288-a866-c75d1603a4c1", resourceCulture);
            }
        }
        internal static string _3bb1a89c_4608_4f95_b7d8_5852e758e562 {
            get {
                return ResourceManager.GetString("3bb1a89c-4608-4f95-b7d8-5852e758e562", resourceCulture);
            }
        }
        internal static string _3bb1c3c9_1297_447c_847a_670a8418ff31 {
            get {
                return ResourceManager.GetString("3bb1c3c9-1297-447c-847a-670a8418ff31", resourceCulture);
            }
        }
        internal static string _3bb99984_d33f_422a_9bfe_16170fa9915e {
            get {
                return ResourceManager.GetString("3bb99984-d33f-422a-9bfe-16170fa9915e", resourceCulture);
            }
        }
        internal static string _3bbcb115_3848_4a50_9988_5c539de9d25c {
            get {
                return ResourceManager.GetString("3bbcb115-3848-4a50-9988-5c539de9d25c", resourceCulture);
            }
        }
        internal static string _3bbde471_8074_4b25_bc54_3d058ef66d33 {
            get {
                return ResourceManager.GetString("3bbde471-8074-4b25-bc54-3d058ef66d33", resourceCulture);
            }
        }
        internal static string _3bc5e76a_d2cb_404d_b577_0be3560524b7 {
            get {
                return ResourceManager.GetString("3bc5e76a-d2cb-404d-b577-0be3560524b7", resourceCulture);
            }
        }
        internal static string _3bcaa198_bf3a_4ce0_99c7_2877c42a2479 {
            get {
                return ResourceManager.GetString("3bcaa198-bf3a-4ce0-99c7-2877c42a2479", resourceCulture);
            }
        }
        internal static string _3bcf8e72_68dd_4e3f_aa30_6a08373ef570 {
            get {
                return ResourceManager.GetString("3bcf8e72-68dd-4e3f-aa30-6a08373ef570", resourceCulture);
            }
        }
        internal static string _3bdcac5c_f6fa_441e_b2eb_0da814365fb8 {
            get {
                return ResourceManager.GetString("3bdcac5c-f6fa-441e-b2eb-0da814365fb8", resourceCulture);
            }
        }
        internal static string _3be014dd_22d9_42dd_8b29_9eaa1d558a5e {
            get {
                return ResourceManager.GetString("3be014dd-22d9-42dd-8b29-9eaa1d558a5e", resourceCulture);
            }
        }
        internal static string _3bee0a93_e2d3_424d_99c7_0fc22178f3eb {
            get {
                return ResourceManager.GetString("3bee0a93-e2d3-424d-99c7-0fc22178f3eb", resourceCulture);
            }
        }
        internal static string _3bef108f_e3c8_41bb_ad6c_8051f0635c84 {
            get {
                return ResourceManager.GetString("3bef108f-e3c8-41bb-ad6c-8051f0635c84", resourceCulture);
            }
        }
        internal static string _3bf3d793_6219_48d7_896d_a5c02f89ef99 {
            get {
                return ResourceManager.GetString("3bf3d793-6219-48d7-896d-a5c02f89ef99", resourceCulture);
            }
        }
        internal static string _3bfd4cf3_41fe_492b_9b3e_d1d0749e2a32 {
            get {
                return ResourceManager.GetString("3bfd4cf3-41fe-492b-9b3e-d1d0749e2a32", resourceCulture);
            }
        }
        internal static string _3c093969_0d7b_489c_9cfe_e5f17eee1dda {
            get {
                return ResourceManager.GetString("3c093969-0d7b-489c-9cfe-e5f17eee1dda", resourceCulture);
            }
        }
        internal static string _3c0f4001_cb55_405d_81c7_11ba36adc6d5 {
            get {
                return ResourceManager.GetString("3c0f4001-cb55-405d-81c7-11ba36adc6d5", resourceCulture);
            }
        }
        internal static string _3c1c8a60_2d18_488f_be77_3403d0ac134e {
            get {
                return ResourceManager.GetString("3c1c8a60-2d18-488f-be77-3403d0ac134e", resourceCulture);
            }
        }
        internal static string _3c21d2db_6717_4b83_b418_d562fa00e082 {
            get {
                return ResourceManager.GetString("3c21d2db-6717-4b83-b418-d562fa00e082", resourceCulture);
            }
        }
        internal static string _3c241ae8_5046_48a8_861e_1613842dfd21 {
            get {
                return ResourceManager.GetString("3c241ae8-5046-48a8-861e-1613842dfd21", resourceCulture);
            }
        }
        internal static string _3c34cc38_a884_411a_97ed_9619aeec4487 {
            get {
                return ResourceManager.GetString("3c34cc38-a884-411a-97ed-9619aeec4487", resourceCulture);
            }
        }
        internal static string _3c38f6fd_b2c8_4280_8c84_2e2528c77016 {
            get {
                return ResourceManager.GetString("3c38f6fd-b2c8-4280-8c84-2e2528c77016", resourceCulture);
            }
        }
        internal static string _3c3a8498_20a3_4dbc_9ba8_606a8c5fb034 {
            get {
                return ResourceManager.GetString("3c3a8498-20a3-4dbc-9ba8-606a8c5fb034", resourceCulture);
            }
        }
        internal static string _3c40c48a_fe54_4bc8_81ad_27945e954bef {
            get {
                return ResourceManager.GetString("3c40c48a-fe54-4bc8-81ad-27945e954bef", resourceCulture);
            }
        }
        internal static string _3c45b14a_dd9a_40b5_8875_ed6267030bc1 {
            get {
                return ResourceManager.GetString("3c45b14a-dd9a-40b5-8875-ed6267030bc1", resourceCulture);
            }
        }
        internal static string _3c503123_038a_4dcd_9be3_b0407b4fe52c {
            get {
                return ResourceManager.GetString("3c503123-038a-4dcd-9be3-b0407b4fe52c", resourceCulture);
            }
        }
        internal static string _3c51d078_737e_4bbb_a248_dc5921cc3c32 {
            get {
                return ResourceManager.GetString("3c51d078-737e-4bbb-a248-dc5921cc3c32", resourceCulture);
            }
        }
        internal static string _3c57249c_acef_4784_a972_6d8e0dec6c29 {
            get {
                return ResourceManager.GetString("3c57249c-acef-4784-a972-6d8e0dec6c29", resourceCulture);
            }
        }
        internal static string _3c5b2f5b_4db4_4635_8528_4de128a10604 {
            get {
                return ResourceManager.GetString("3c5b2f5b-4db4-4635-8528-4de128a10604", resourceCulture);
            }
        }
        internal static string _3c5c9781_7426_421d_9534_e01ce53c6e5f {
            get {
                return ResourceManager.GetString("3c5c9781-7426-421d-9534-e01ce53c6e5f", resourceCulture);
            }
        }
        internal static string _3c650ab0_8a40_4a1b_b54f_896622cc6b19 {
            get {
                return ResourceManager.GetString("3c650ab0-8a40-4a1b-b54f-896622cc6b19", resourceCulture);
            }
        }
        internal static string _3c6a6433_9867_4e5d_b097_083403048e8d {
            get {
                return ResourceManager.GetString("3c6a6433-9867-4e5d-b097-083403048e8d", resourceCulture);
            }
        }
        internal static string _3c6cca44_151e_4b69_b047_959a9bb3c71c {
            get {
                return ResourceManager.GetString("3c6cca44-151e-4b69-b047-959a9bb3c71c", resourceCulture);
            }
        }
        internal static string _3c775731_ba14_4244_9e5e_a10244700eb5 {
            get {
                return ResourceManager.GetString("3c775731-ba14-4244-9e5e-a10244700eb5", resourceCulture);
            }
        }
        internal static string _3c833bfb_754d_4aab_8284_fe8de6404034 {
            get {
                return ResourceManager.GetString("3c833bfb-754d-4aab-8284-fe8de6404034", resourceCulture);
            }
        }
        internal static string _3c84af68_7215_4343_89ed_ed287a2f6a52 {
            get {
                return ResourceManager.GetString("3c84af68-7215-4343-89ed-ed287a2f6a52", resourceCulture);
            }
        }
        internal static string _3c876c32_978d_43fe_aca1_4bb2b8858d55 {
            get {
                return ResourceManager.GetString("3c876c32-978d-43fe-aca1-4bb2b8858d55", resourceCulture);
            }
        }
        internal static string _3c89b19b_4c28_47b7_988f_d8b3c6a2b17c {
            get {
                return ResourceManager.GetString("3c89b19b-4c28-47b7-988f-d8b3c6a2b17c", resourceCulture);
            }
        }
        internal static string _3c8bc8f3_4fb4_4dd4_98c0_18fbe9324b50 {
            get {
                return ResourceManager.GetString("3c8bc8f3-4fb4-4dd4-98c0-18fbe9324b50", resourceCulture);
            }
        }
        internal static string _3c8bff06_f527_4485_9599_580ed5df574d {
            get {
                return ResourceManager.GetString("3c8bff06-f527-4485-9599-580ed5df574d", resourceCulture);
            }
        }
        internal static string _3c901f0a_3fe8_4b42_bce8_8cedd422da71 {
            get {
                return ResourceManager.GetString("3c901f0a-3fe8-4b42-bce8-8cedd422da71", resourceCulture);
            }
        }
        internal static string _3c996831_d362_4ed3_abad_80c6e6b04533 {
            get {
                return ResourceManager.GetString("3c996831-d362-4ed3-abad-80c6e6b04533", resourceCulture);
            }
        }
        internal static string _3ca39861_b62d_40eb_9fe1_06aa5ad1b547 {
            get {
                return ResourceManager.GetString("3ca39861-b62d-40eb-9fe1-06aa5ad1b547", resourceCulture);
            }
        }
        internal static string _3ca5cf19_9297_4393_b5bc_1657fce30429 {
            get {
                return ResourceManager.GetString("3ca5cf19-9297-4393-b5bc-1657fce30429", resourceCulture);
            }
        }
        internal static string _3ca79454_388d_4d25_a33f_6c5c6eaf154d {
            get {
                return ResourceManager.GetString("3ca79454-388d-4d25-a33f-6c5c6eaf154d", resourceCulture);
            }
        }
        internal static string _3cb0eb88_2107_470b_ac34_69d13b439d17 {
            get {
                return ResourceManager.GetString("3cb0eb88-2107-470b-ac34-69d13b439d17", resourceCulture);
            }
        }
        internal static string _3cb68a7e_e561_45c3_8bfd_3dc0b6972252 {
            get {
                return ResourceManager.GetString("3cb68a7e-e561-45c3-8bfd-3dc0b6972252", resourceCulture);
            }
        }
        internal static string _3cc2028f_291c_411c_b861_77e4593fc0ed {
            get {
                return ResourceManager.GetString("3cc2028f-291c-411c-b861-77e4593fc0ed", resourceCulture);
            }
        }
        internal static string _3ccb6f90_dd2b_4993_b00c_c2d424e31f7f {
            get {
                return ResourceManager.GetString("3ccb6f90-dd2b-4993-b00c-c2d424e31f7f", resourceCulture);
            }
        }
        internal static string _3ccdd4c5_266d_4f09_8b93_fd55c53412eb {
            get {
                return ResourceManager.GetString("3ccdd4c5-266d-4f09-8b93-fd55c53412eb", resourceCulture);
            }
        }
        internal static string _3cd1aafc_1d25_4f57_bf31_9827f1d301c7 {
            get {
                return ResourceManager.GetString("3cd1aafc-1d25-4f57-bf31-9827f1d301c7", resourceCulture);
            }
        }
        internal static string _3cd39db9_c28c_4c01_9461_7990d4dc6368 {
            get {
                return ResourceManager.GetString("3cd39db9-c28c-4c01-9461-7990d4dc6368", resourceCulture);
            }
        }
        internal static string _3cdd2280_dcc1_4f4c_8582_c2747a65dad3 {
            get {
                return ResourceManager.GetString("3cdd2280-dcc1-4f4c-8582-c2747a65dad3", resourceCulture);
            }
        }
        internal static string _3ce01915_6ef0_4232_921a_f34a1462c572 {
            get {
                return ResourceManager.GetString("3ce01915-6ef0-4232-921a-f34a1462c572", resourceCulture);
            }
        }
        internal static string _3ce0d690_d970_4a64_b982_31c0de5146a3 {
            get {
                return ResourceManager.GetString("3ce0d690-d970-4a64-b982-31c0de5146a3", resourceCulture);
            }
        }
        internal static string _3cec9885_d9a0_465a_b7d1_6f4efd1b0953 {
            get {
                return ResourceManager.GetString("3cec9885-d9a0-465a-b7d1-6f4efd1b0953", resourceCulture);
            }
        }
    }
}
