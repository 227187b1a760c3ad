namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string a8fb37f8_2136_484b_a5be_1fc77d958dfe {
            get {
                return ResourceManager.GetString("a8fb37f8-2136-484b-a5be-1fc77d958dfe", resourceCulture);
            }
        }
        
        internal static string a9058700_7d6b_4d17_a26f_886f1b0dd8f9 {
            get {
                return ResourceManager.GetString("a9058700-7d6b-4d17-a26f-886f1b0dd8f9", resourceCulture);
            }
        }
        
        internal static string a90933cc_2712_48d8_addf_10f774652fac {
            get {
                return ResourceManager.GetString("a90933cc-2712-48d8-addf-10f774652fac", resourceCulture);
            }
        }
        
        internal static string a9205b6f_363c_4587_86ac_c34e272195a5 {
            get {
                return ResourceManager.GetString("a9205b6f-363c-4587-86ac-c34e272195a5", resourceCulture);
            }
        }
        
        internal static string a922a721_7c8a_46ac_b0c5_887d0e4a5d41 {
            get {
                return ResourceManager.GetString("a922a721-7c8a-46ac-b0c5-887d0e4a5d41", resourceCulture);
            }
        }
        
        internal static string a926d856_a8bb_4805_8ec3_6b13373ed9c5 {
            get {
                return ResourceManager.GetString("a926d856-a8bb-4805-8ec3-6b13373ed9c5", resourceCulture);
            }
        }
        
        internal static string a92aa999_3e10_45e0_82fb_fcebd8818d83 {
            get {
                return ResourceManager.GetString("a92aa999-3e10-45e0-82fb-fcebd8818d83", resourceCulture);
            }
        }
        
        internal static string a93117d4_1d77_42a8_8a07_105df12c18ae {
            get {
                return ResourceManager.GetString("a93117d4-1d77-42a8-8a07-105df12c18ae", resourceCulture);
            }
        }
        
        internal static string a93e7842_0e1b_4d6f_bfab_bfbfed87bc35 {
            get {
                return ResourceManager.GetString("a93e7842-0e1b-4d6f-bfab-bfbfed87bc35", resourceCulture);
            }
        }
        
        internal static string a9501368_d2ae_4318_8218_e984c672c6a0 {
            get {
                return ResourceManager.GetString("a9501368-d2ae-4318-8218-e984c672c6a0", resourceCulture);
            }
        }
        
        internal static string a955def7_25b3_44df_8a46_d43d22101250 {
            get {
                return ResourceManager.GetString("a955def7-25b3-44df-8a46-d43d22101250", resourceCulture);
            }
        }
        
        internal static string a9568303_97a9_4497_be97_e32176958c9a {
            get {
                return ResourceManager.GetString("a9568303-97a9-4497-be97-e32176958c9a", resourceCulture);
            }
        }
        
        internal static string a9611eaa_a053_4016_87f5_defe73e59af1 {
            get {
                return ResourceManager.GetString("a9611eaa-a053-4016-87f5-defe73e59af1", resourceCulture);
            }
        }
        
        internal static string a962d675_435b_44ed_b030_495593227cb1 {
            get {
                return ResourceManager.GetString("a962d675-435b-44ed-b030-495593227cb1", resourceCulture);
            }
        }
        
        internal static string a9738a92_54d4_477d_99b1_bb5ce9c37198 {
            get {
                return ResourceManager.GetString("a9738a92-54d4-477d-99b1-bb5ce9c37198", resourceCulture);
            }
        }
        
        internal static string a9757491_20df_4715_afe7_c90556de1766 {
            get {
                return ResourceManager.GetString("a9757491-20df-4715-afe7-c90556de1766", resourceCulture);
            }
        }
        
        internal static string a9763f8b_cb97_42cc_9f1d_28b405b39ec4 {
            get {
                return ResourceManager.GetString("a9763f8b-cb97-42cc-9f1d-28b405b39ec4", resourceCulture);
            }
        }
        
        internal static string a97ad144_a073_43c1_b29c_a5388351622e {
            get {
                return ResourceManager.GetString("a97ad144-a073-43c1-b29c-a5388351622e", resourceCulture);
            }
        }
        
        internal static string a9881a8f_9f3b_4acf_bc02_6855aa6c6edf {
            get {
                return ResourceManager.GetString("a9881a8f-9f3b-4acf-bc02-6855aa6c6edf", resourceCulture);
            }
        }
        
        internal static string a98edef3_f254_43c2_bfa3_6397f93793c8 {
            get {
                return ResourceManager.GetString("a98edef3-f254-43c2-bfa3-6397f93793c8", resourceCulture);
            }
        }
        
        internal static string a990aed1_7472_488a_b4bd_bb5e9ca913be {
            get {
                return ResourceManager.GetString("a990aed1-7472-488a-b4bd-bb5e9ca913be", resourceCulture);
            }
        }
        
        internal static string a991271f_a681_461b_8a7f_743588a855a2 {
            get {
                return ResourceManager.GetString("a991271f-a681-461b-8a7f-743588a855a2", resourceCulture);
            }
        }
        
        internal static string a9983970_9d17_4d81_9a3c_911ae0c4b0b0 {
            get {
                return ResourceManager.GetString("a9983970-9d17-4d81-9a3c-911ae0c4b0b0", resourceCulture);
            }
        }
        
        internal static string a9a60e50_ffb0_49b6_8484_d8976e49b938 {
            get {
                return ResourceManager.GetString("a9a60e50-ffb0-49b6-8484-d8976e49b938", resourceCulture);
            }
        }
        
        internal static string a9a6dd4a_e16b_488c_8dfb_c353f36f712b {
            get {
                return ResourceManager.GetString("a9a6dd4a-e16b-488c-8dfb-c353f36f712b", resourceCulture);
            }
        }
        
        internal static string a9a9acd5_4a60_4db0_b4bb_bf2b8efbaac6 {
            get {
                return ResourceManager.GetString("a9a9acd5-4a60-4db0-b4bb-bf2b8efbaac6", resourceCulture);
            }
        }
        
        internal static string a9b29758_73e4_49bd_bdbc_31c892568bc6 {
            get {
                return ResourceManager.GetString("a9b29758-73e4-49bd-bdbc-31c892568bc6", resourceCulture);
            }
        }
        
        internal static string a9b5105c_b4a0_47e9_9ff9_5e969b7b286b {
            get {
                return ResourceManager.GetString("a9b5105c-b4a0-47e9-9ff9-5e969b7b286b", resourceCulture);
            }
        }
        
        internal static string a9b626fe_d013_478f_9bf1_a64f4625ec2f {
            get {
                return ResourceManager.GetString("a9b626fe-d013-478f-9bf1-a64f4625ec2f", resourceCulture);
            }
        }
        
        internal static string a9c180c6_055c_4f06_b670_221c17314f0f {
            get {
                return ResourceManager.GetString("a9c180c6-055c-4f06-b670-221c17314f0f", resourceCulture);
            }
        }
        
        internal static string a9ccfe2b_c4ee_4a24_bbcf_3d564ffc990f {
            get {
                return ResourceManager.GetString("a9ccfe2b-c4ee-4a24-bbcf-3d564ffc990f", resourceCulture);
            }
        }
        
        internal static string a9cf8f3c_3ae9_4d5c_906f_d57c5b74d8f2 {
            get {
                return ResourceManager.GetString("a9cf8f3c-3ae9-4d5c-906f-d57c5b74d8f2", resourceCulture);
            }
        }
        
        internal static string a9d5b6b9_f59f_41fb_a39c_efae710cc31f {
            get {
                return ResourceManager.GetString("a9d5b6b9-f59f-41fb-a39c-efae710cc31f", resourceCulture);
            }
        }
        
        internal static string a9dda687_79b8_49f4_859b_093d36f62115 {
            get {
                return ResourceManager.GetString("a9dda687-79b8-49f4-859b-093d36f62115", resourceCulture);
            }
        }
        
        internal static string a9ec982d_ff28_4a8a_aaa9_edd040807841 {
            get {
                return ResourceManager.GetString("a9ec982d-ff28-4a8a-aaa9-edd040807841", resourceCulture);
            }
        }
        
        internal static string aa00da1c_04ce_4f88_9809_64f296548a03 {
            get {
                return ResourceManager.GetString("aa00da1c-04ce-4f88-9809-64f296548a03", resourceCulture);
            }
        }
        
        internal static string aa041196_a77f_4c47_8ab2_b49b5a2e5651 {
            get {
                return ResourceManager.GetString("aa041196-a77f-4c47-8ab2-b49b5a2e5651", resourceCulture);
            }
        }
        
        internal static string aa06f1e6_3bed_4e51_91ad_7c8a901586e9 {
            get {
                return ResourceManager.GetString("aa06f1e6-3bed-4e51-91ad-7c8a901586e9", resourceCulture);
            }
        }
        
        internal static string aa07b18c_49ed_4681_b35e_c4cf315788c8 {
            get {
                return ResourceManager.GetString("aa07b18c-49ed-4681-b35e-c4cf315788c8", resourceCulture);
            }
        }
        
        internal static string aa0e1843_ee17_4ef9_90ef_5f794e29c6ae {
            get {
                return ResourceManager.GetString("aa0e1843-ee17-4ef9-90ef-5f794e29c6ae", resourceCulture);
            }
        }
        
        internal static string aa0ebc08_e9f3_4465_840c_6b669e1cc93d {
            get {
                return ResourceManager.GetString("aa0ebc08-e9f3-4465-840c-6b669e1cc93d", resourceCulture);
            }
        }
        
        internal static string aa12b733_eeeb_4187_87fd_0a509f8aa06f {
            get {
                return ResourceManager.GetString("aa12b733-eeeb-4187-87fd-0a509f8aa06f", resourceCulture);
            }
        }
        
        internal static string aa134ba7_9edd_4cf4_aa45_297bdc051fbc {
            get {
                return ResourceManager.GetString("aa134ba7-9edd-4cf4-aa45-297bdc051fbc", resourceCulture);
            }
        }
        
        internal static string aa1a307c_80c0_483b_9701_d3de7d05764c {
            get {
                return ResourceManager.GetString("aa1a307c-80c0-483b-9701-d3de7d05764c", resourceCulture);
            }
        }
        
        internal static string aa22165e_b212_4d47_865e_90a519f7351f {
            get {
                return ResourceManager.GetString("aa22165e-b212-4d47-865e-90a519f7351f", resourceCulture);
            }
        }
        
        internal static string aa270c25_c445_49eb_8633_022be894cadc {
            get {
                return ResourceManager.GetString("aa270c25-c445-49eb-8633-022be894cadc", resourceCulture);
            }
        }
        
        internal static string aa2b1e55_9b9b_41b2_a1aa_824cafe09a61 {
            get {
                return ResourceManager.GetString("aa2b1e55-9b9b-41b2-a1aa-824cafe09a61", resourceCulture);
            }
        }
        
        internal static string aa34579f_5ca1_4cd8_8dc2_8be146fd7bc0 {
            get {
                return ResourceManager.GetString("aa34579f-5ca1-4cd8-8dc2-8be146fd7bc0", resourceCulture);
            }
        }
        
        internal static string aa35b468_1ea3_4c06_b5ea_bfad2d0ee800 {
            get {
                return ResourceManager.GetString("aa35b468-1ea3-4c06-b5ea-bfad2d0ee800", resourceCulture);
            }
        }
        
        internal static string aa3899aa_abb7_42fd_9539_fdf505695589 {
            get {
                return ResourceManager.GetString("aa3899aa-abb7-42fd-9539-fdf505695589", resourceCulture);
            }
        }
        
        internal static string aa41f176_fdf7_46e6_8d69_6b7aec8e778b {
            get {
                return ResourceManager.GetString("aa41f176-fdf7-46e6-8d69-6b7aec8e778b", resourceCulture);
            }
        }
        
        internal static string aa459a32_197b_41a8_b1cd_50ed0fee58db {
            get {
                return ResourceManager.GetString("aa459a32-197b-41a8-b1cd-50ed0fee58db", resourceCulture);
            }
        }
        
        internal static string aa47f0db_6488_408a_bc3c_812b65202616 {
            get {
                return ResourceManager.GetString("aa47f0db-6488-408a-bc3c-812b65202616", resourceCulture);
            }
        }
        
        internal static string aa54bb37_a586_42ba_9216_cb6c7de2b36f {
            get {
                return ResourceManager.GetString("aa54bb37-a586-42ba-9216-cb6c7de2b36f", resourceCulture);
            }
        }
        
        internal static string aa5cb422_4d24_4d66_8aff_a4ca6b97fc40 {
            get {
                return ResourceManager.GetString("aa5cb422-4d24-4d66-8aff-a4ca6b97fc40", resourceCulture);
            }
        }
        
        internal static string aa68452b_14b1_4b92_9969_5442a2e02401 {
            get {
                return ResourceManager.GetString("aa68452b-14b1-4b92-9969-5442a2e02401", resourceCulture);
            }
        }
        
        internal static string aa77b29f_252a_41da_bbc5_2ad9e1c8e026 {
            get {
                return ResourceManager.GetString("aa77b29f-252a-41da-bbc5-2ad9e1c8e026", resourceCulture);
            }
        }
        
        internal static string aa7eece7_15c3_454f_a0be_344a3c53f08a {
            get {
                return ResourceManager.GetString("aa7eece7-15c3-454f-a0be-344a3c53f08a", resourceCulture);
            }
        }
        
        internal static string aa870b41_9047_4950_a618_462ec7b52d75 {
            get {
                return ResourceManager.GetString("aa870b41-9047-4950-a618-462ec7b52d75", resourceCulture);
            }
        }
        
        internal static string aa8e50f8_8ada_4b6a_a506_85ddd68d363e {
            get {
                return ResourceManager.GetString("aa8e50f8-8ada-4b6a-a506-85ddd68d363e", resourceCulture);
            }
        }
        
        internal static string aa92ea47_27d9_4a6b_b12a_5433d6625041 {
            get {
                return ResourceManager.GetString("aa92ea47-27d9-4a6b-b12a-5433d6625041", resourceCulture);
            }
        }
        
        internal static string aa937a6d_c826_4297_86c3_2bb2ad2a6ed8 {
            get {
                return ResourceManager.GetString("aa937a6d-c826-4297-86c3-2bb2ad2a6ed8", resourceCulture);
            }
        }
        
        internal static string aa971dae_d745_45e9_a6e9_d4ee57dc219a {
            get {
                return ResourceManager.GetString("aa971dae-d745-45e9-a6e9-d4ee57dc219a", resourceCulture);
            }
        }
        
        internal static string aa9ada96_6492_4b2a_8139_fc2510c8890b {
            get {
                return ResourceManager.GetString("aa9ada96-6492-4b2a-8139-fc2510c8890b", resourceCulture);
            }
        }
        
        internal static string aa9bd8dd_cdca_4d5a_bd57_a010654c747d {
            get {
                return ResourceManager.GetString("aa9bd8dd-cdca-4d5a-bd57-a010654c747d", resourceCulture);
            }
        }
        
        internal static string aa9c22a7_9445_4ee2_b4c6_5f7f66a56528 {
            get {
                return ResourceManager.GetString("aa9c22a7-9445-4ee2-b4c6-5f7f66a56528", resourceCulture);
            }
        }
        
        internal static string aa9d63e2_c802_49f6_a33b_beff9b7205f3 {
            get {
                return ResourceManager.GetString("aa9d63e2-c802-49f6-a33b-beff9b7205f3", resourceCulture);
            }
        }
        
        internal static string aaab92c8_aa8b_4275_928b_2022010cd526 {
            get {
                return ResourceManager.GetString("aaab92c8-aa8b-4275-928b-2022010cd526", resourceCulture);
            }
        }
        
        internal static string aab1e83e_837e_4799_b4b0_219beb9afdd2 {
            get {
                return ResourceManager.GetString("aab1e83e-837e-4799-b4b0-219beb9afdd2", resourceCulture);
            }
        }
        
        internal static string aab2bcdf_53ac_4ad0_8cbf_b166368ab899 {
            get {
                return ResourceManager.GetString("aab2bcdf-53ac-4ad0-8cbf-b166368ab899", resourceCulture);
            }
        }
        
        internal static string aab9d191_ebe4_4787_bbdd_a6c37196214c {
            get {
                return ResourceManager.GetString("aab9d191-ebe4-4787-bbdd-a6c37196214c", resourceCulture);
            }
        }
        
        internal static string aac2ac22_71d1_4b3a_b18e_806d93adc655 {
            get {
                return ResourceManager.GetString("aac2ac22-71d1-4b3a-b18e-806d93adc655", resourceCulture);
            }
        }
        
        internal static string aad1b3b5_17f3_4a4a_9797_fa201f1e08b0 {
            get {
                return ResourceManager.GetString("aad1b3b5-17f3-4a4a-9797-fa201f1e08b0", resourceCulture);
            }
        }
        
        internal static string aae18eb4_0fcb_4e84_9c9d_ded32b397d2d {
            get {
                return ResourceManager.GetString("aae18eb4-0fcb-4e84-9c9d-ded32b397d2d", resourceCulture);
            }
        }
        
        internal static string aaee1e6b_15a7_4b5c_9311_ad5795c0537b {
            get {
                return ResourceManager.GetString("aaee1e6b-15a7-4b5c-9311-ad5795c0537b", resourceCulture);
            }
        }
        
        internal static string aaf89f37_b7ec_43a9_b8a1_3457e2135f37 {
            get {
                return ResourceManager.GetString("aaf89f37-b7ec-43a9-b8a1-3457e2135f37", resourceCulture);
            }
        }
        
        internal static string aafa7ba3_1346_4461_a2bd_4de8ac5500d3 {
            get {
                return ResourceManager.GetString("aafa7ba3-1346-4461-a2bd-4de8ac5500d3", resourceCulture);
            }
        }
        
        internal static string aafce34d_f17a_4129_9c6d_46c5654cb485 {
            get {
                return ResourceManager.GetString("aafce34d-f17a-4129-9c6d-46c5654cb485", resourceCulture);
            }
        }
        
        internal static string aafd87ec_01f1_4f89_9b63_940987c99c41 {
            get {
                return ResourceManager.GetString("aafd87ec-01f1-4f89-9b63-940987c99c41", resourceCulture);
            }
        }
        
        internal static string ab07c8fe_3788_48ca_9a48_67d8ae3655c2 {
            get {
                return ResourceManager.GetString("ab07c8fe-3788-48ca-9a48-67d8ae3655c2", resourceCulture);
            }
        }
        
        internal static string ab103b67_504d_46a4_8b76_9b2592144a56 {
            get {
                return ResourceManager.GetString("ab103b67-504d-46a4-8b76-9b2592144a56", resourceCulture);
            }
        }
        
        internal static string ab12e57c_1b77_4247_b41b_91b3ad73150f {
            get {
                return ResourceManager.GetString("ab12e57c-1b77-4247-b41b-91b3ad73150f", resourceCulture);
            }
        }
        
        internal static string ab18256e_322e_4e10_8147_f29c83766656 {
            get {
                return ResourceManager.GetString("ab18256e-322e-4e10-8147-f29c83766656", resourceCulture);
            }
        }
        
        internal static string ab21d30a_2cd2_43c6_896d_0daab1ce37cb {
            get {
                return ResourceManager.GetString("ab21d30a-2cd2-43c6-896d-0daab1ce37cb", resourceCulture);
            }
        }
        
        internal static string ab22b0c1_49d4_4bd4_bb7f_17872525178b {
            get {
                return ResourceManager.GetString("ab22b0c1-49d4-4bd4-bb7f-17872525178b", resourceCulture);
            }
        }
        
        internal static string ab281368_ac4e_44ac_9258_186510cd6f22 {
            get {
                return ResourceManager.GetString("ab281368-ac4e-44ac-9258-186510cd6f22", resourceCulture);
            }
        }
        
        internal static string ab2f7e4e_9d2c_44b8_aa19_53b71dbc0a8f {
            get {
                return ResourceManager.GetString("ab2f7e4e-9d2c-44b8-aa19-53b71dbc0a8f", resourceCulture);
            }
        }
        
        internal static string ab44f91f_ec8c_4637_b8bb_e86b317ec091 {
            get {
                return ResourceManager.GetString("ab44f91f-ec8c-4637-b8bb-e86b317ec091", resourceCulture);
            }
        }
        
        internal static string ab4d2362_8947_4667_8c1a_662c076b8b1d {
            get {
                return ResourceManager.GetString("ab4d2362-8947-4667-8c1a-662c076b8b1d", resourceCulture);
            }
        }
        
        internal static string ab4fc181_85b8_45a7_83b8_6a586152c441 {
            get {
                return ResourceManager.GetString("ab4fc181-85b8-45a7-83b8-6a586152c441", resourceCulture);
            }
        }
        
        internal static string ab5bf155_ed53_4e9f_9cb0_ee90ada8e0eb {
            get {
                return ResourceManager.GetString("ab5bf155-ed53-4e9f-9cb0-ee90ada8e0eb", resourceCulture);
            }
        }
        
        internal static string ab669186_2e86_4cc8_b9a7_25bbf3ac3e7e {
            get {
                return ResourceManager.GetString("ab669186-2e86-4cc8-b9a7-25bbf3ac3e7e", resourceCulture);
            }
        }
        
        internal static string ab6e7f14_b5ef_4e28_b37e_611bc37d5745 {
            get {
                return ResourceManager.GetString("ab6e7f14-b5ef-4e28-b37e-611bc37d5745", resourceCulture);
            }
        }
        
        internal static string ab72fa7f_152b_45d7_aa37_e6e82b740d20 {
            get {
                return ResourceManager.GetString("ab72fa7f-152b-45d7-aa37-e6e82b740d20", resourceCulture);
            }
        }
        
        internal static string ab754332_492a_4942_8e33_ce349c650a28 {
            get {
                return ResourceManager.GetString("ab754332-492a-4942-8e33-ce349c650a28", resourceCulture);
            }
        }
        
        internal static string ab79a99c_c040_4643_b350_959423bd1802 {
            get {
                return ResourceManager.GetString("ab79a99c-c040-4643-b350-959423bd1802", resourceCulture);
            }
        }
        
        internal static string ab838791_159c_4e86_880c_f1013ccb2cbe {
            get {
                return ResourceManager.GetString("ab838791-159c-4e86-880c-f1013ccb2cbe", resourceCulture);
            }
        }
        
        internal static string ab83ae10_8794_4ae3_ac9c_e17c23d2c495 {
            get {
                return ResourceManager.GetString("ab83ae10-8794-4ae3-ac9c-e17c23d2c495", resourceCulture);
            }
        }
        
        internal static string ab8f226c_41a9_4721_bfd0_ca8737cb9110 {
            get {
                return ResourceManager.GetString("ab8f226c-41a9-4721-bfd0-ca8737cb9110", resourceCulture);
            }
        }
        
        internal static string ab96310c_e351_4e2b_9b08_5b97cb29d424 {
            get {
                return ResourceManager.GetString("ab96310c-e351-4e2b-9b08-5b97cb29d424", resourceCulture);
            }
        }
        
        internal static string abb3dd00_be9a_4b9d_982a_ba1faefdea71 {
            get {
                return ResourceManager.GetString("abb3dd00-be9a-4b9d-982a-ba1faefdea71", resourceCulture);
            }
        }
        
        internal static string abc94e78_ae18_483e_8f2d_5b787e5861b0 {
            get {
                return ResourceManager.GetString("abc94e78-ae18-483e-8f2d-5b787e5861b0", resourceCulture);
            }
        }
        
        internal static string abceb6fa_8b79_46c6_a8e2_fc05cfb3b0db {
            get {
                return ResourceManager.GetString("abceb6fa-8b79-46c6-a8e2-fc05cfb3b0db", resourceCulture);
            }
        }
        
        internal static string abcf8985_f5a1_4a18_b242_e01b0b0c2d5b {
            get {
                return ResourceManager.GetString("abcf8985-f5a1-4a18-b242-e01b0b0c2d5b", resourceCulture);
            }
        }
        
        internal static string abcf8caf_2601_478f_87dd_13b6bef8513c {
            get {
                return ResourceManager.GetString("abcf8caf-2601-478f-87dd-13b6bef8513c", resourceCulture);
            }
        }
        
        internal static string abd14976_cbee_4f3e_8ac5_d7602a01ac01 {
            get {
                return ResourceManager.GetString("abd14976-cbee-4f3e-8ac5-d7602a01ac01", resourceCulture);
            }
        }
        
        internal static string abd65aad_1894_430a_adca_f3b8f9cb61a8 {
            get {
                return ResourceManager.GetString("abd65aad-1894-430a-adca-f3b8f9cb61a8", resourceCulture);
            }
        }
        
        internal static string abdf3a6e_c87c_46b0_bb13_25f76dbb4a11 {
            get {
                return ResourceManager.GetString("abdf3a6e-c87c-46b0-bb13-25f76dbb4a11", resourceCulture);
            }
        }
        
        internal static string abe77cdd_833a_42c6_8213_60020e9849f2 {
            get {
                return ResourceManager.GetString("abe77cdd-833a-42c6-8213-60020e9849f2", resourceCulture);
            }
        }
        
        internal static string abec6c2a_ef0d_4414_885e_c7aabc3c2c03 {
            get {
                return ResourceManager.GetString("abec6c2a-ef0d-4414-885e-c7aabc3c2c03", resourceCulture);
            }
        }
        
        internal static string ac050e89_f00e_4688_a0e4_3127d6d8a372 {
            get {
                return ResourceManager.GetString("ac050e89-f00e-4688-a0e4-3127d6d8a372", resourceCulture);
            }
        }
        
        internal static string ac051ab6_2c75_4045_957a_db0a55963eaf {
            get {
                return ResourceManager.GetString("ac051ab6-2c75-4045-957a-db0a55963eaf", resourceCulture);
            }
        }
        
        internal static string ac066553_6729_47ea_bee1_666c39318a7a {
            get {
                return ResourceManager.GetString("ac066553-6729-47ea-bee1-666c39318a7a", resourceCulture);
            }
        }
        
        internal static string ac0ea9d5_316e_4f22_8f32_51a415414a29 {
            get {
                return ResourceManager.GetString("ac0ea9d5-316e-4f22-8f32-51a415414a29", resourceCulture);
            }
        }
        
        internal static string ac12db45_9f0e_4d5b_ab13_88800b3b5b46 {
            get {
                return ResourceManager.GetString("ac12db45-9f0e-4d5b-ab13-88800b3b5b46", resourceCulture);
            }
        }
        
        internal static string ac1ec283_3cd9_4d4d_b625_77008c2cdd65 {
            get {
                return ResourceManager.GetString("ac1ec283-3cd9-4d4d-b625-77008c2cdd65", resourceCulture);
            }
        }
        
        internal static string ac2777a0_3fc3_481f_9ff5_e64c60f72ef3 {
            get {
                return ResourceManager.GetString("ac2777a0-3fc3-481f-9ff5-e64c60f72ef3", resourceCulture);
            }
        }
        
        internal static string ac3e5834_dbf7_46ee_8cd9_be8429dbec0a {
            get {
                return ResourceManager.GetString("ac3e5834-dbf7-46ee-8cd9-be8429dbec0a", resourceCulture);
            }
        }
        
        internal static string ac4141de_841f_4625_8239_7b9ad60fc43c {
            get {
                return ResourceManager.GetString("ac4141de-841f-4625-8239-7b9ad60fc43c", resourceCulture);
            }
        }
        
        internal static string ac43f354_618f_4963_8a0c_af7010e961eb {
            get {
                return ResourceManager.GetString("ac43f354-618f-4963-8a0c-af7010e961eb", resourceCulture);
            }
        }
        
        internal static string ac596e7a_f8e5_43a2_8ee1_8172273e22db {
            get {
                return ResourceManager.GetString("ac596e7a-f8e5-43a2-8ee1-8172273e22db", resourceCulture);
            }
        }
        
        internal static string ac5a3b1f_7030_4c25_b78b_c51ba136a990 {
            get {
                return ResourceManager.GetString("ac5a3b1f-7030-4c25-b78b-c51ba136a990", resourceCulture);
            }
        }
        
        internal static string ac5f96b8_cecc_4c58_a055_c8db99ff4e16 {
            get {
                return ResourceManager.GetString("ac5f96b8-cecc-4c58-a055-c8db99ff4e16", resourceCulture);
            }
        }
        
        internal static string ac68a784_0111_4ab2_9d35_877d330cd811 {
            get {
                return ResourceManager.GetString("ac68a784-0111-4ab2-9d35-877d330cd811", resourceCulture);
            }
        }
        
        internal static string ac6d73de_605b_44e8_9be8_6f69950ad230 {
            get {
                return ResourceManager.GetString("ac6d73de-605b-44e8-9be8-6f69950ad230", resourceCulture);
            }
        }
        
        internal static string ac6e7cfb_2f45_483b_85e0_07f6fd67c0f2 {
            get {
                return ResourceManager.GetString("ac6e7cfb-2f45-483b-85e0-07f6fd67c0f2", resourceCulture);
            }
        }
        
        internal static string ac7298f2_50e1_4b85_98d3_58fa084e86ea {
            get {
                return ResourceManager.GetString("ac7298f2-50e1-4b85-98d3-58fa084e86ea", resourceCulture);
            }
        }
        
        internal static string ac7727b9_2b81_4a34_aca9_dded7dec47fb {
            get {
                return ResourceManager.GetString("ac7727b9-2b81-4a34-aca9-dded7dec47fb", resourceCulture);
            }
        }
        
        internal static string aca458f7_0b4f_465c_b85e_f95103ea19d4 {
            get {
                return ResourceManager.GetString("aca458f7-0b4f-465c-b85e-f95103ea19d4", resourceCulture);
            }
        }
        
        internal static string aca908bf_2801_4fc4_ae9d_b1ad1eaa063a {
            get {
                return ResourceManager.GetString("aca908bf-2801-4fc4-ae9d-b1ad1eaa063a", resourceCulture);
            }
        }
        
        internal static string acac00a2_5b9f_430d_a10e_893e48392b7a {
            get {
                return ResourceManager.GetString("acac00a2-5b9f-430d-a10e-893e48392b7a", resourceCulture);
            }
        }
        
        internal static string acaf0dd7_60ed_4bed_9e61_b8685784d862 {
            get {
                return ResourceManager.GetString("acaf0dd7-60ed-4bed-9e61-b8685784d862", resourceCulture);
            }
        }
        
        internal static string acb4d654_5322_4725_9c12_e5f690050192 {
            get {
                return ResourceManager.GetString("acb4d654-5322-4725-9c12-e5f690050192", resourceCulture);
            }
        }
        
        internal static string acb6c443_b93d_4264_b52b_dff7c0ae4d94 {
            get {
                return ResourceManager.GetString("acb6c443-b93d-4264-b52b-dff7c0ae4d94", resourceCulture);
            }
        }
        
        internal static string acc6f0ea_d4f9_4c12_aadd_c9ac73975d58 {
            get {
                return ResourceManager.GetString("acc6f0ea-d4f9-4c12-aadd-c9ac73975d58", resourceCulture);
            }
        }
        
        internal static string acd0eabc_f283_4840_b484_126188dc4eeb {
            get {
                return ResourceManager.GetString("acd0eabc-f283-4840-b484-126188dc4eeb", resourceCulture);
            }
        }
        
        internal static string acd18905_432a_46ac_a9e5_4b85580840ec {
            get {
                return ResourceManager.GetString("acd18905-432a-46ac-a9e5-4b85580840ec", resourceCulture);
            }
        }
        
        internal static string acd94725_c71a_4bda_a9f2_521e1c08acf8 {
            get {
                return ResourceManager.GetString("acd94725-c71a-4bda-a9f2-521e1c08acf8", resourceCulture);
            }
        }
        
        internal static string acdb9f07_6748_47bc_a1f9_cb390e9b8f37 {
            get {
                return ResourceManager.GetString("acdb9f07-6748-47bc-a1f9-cb390e9b8f37", resourceCulture);
            }
        }
        
        internal static string ace3dc73_da0a_469d_9226_162d2e56d022 {
            get {
                return ResourceManager.GetString("ace3dc73-da0a-469d-9226-162d2e56d022", resourceCulture);
            }
        }
        
        internal static string ace7a412_8ef7_40a2_882f_403066e157f9 {
            get {
                return ResourceManager.GetString("ace7a412-8ef7-40a2-882f-403066e157f9", resourceCulture);
            }
        }
        
        internal static string acf438be_813a_4f90_bdd1_13b85c7a08ac {
            get {
                return ResourceManager.GetString("acf438be-813a-4f90-bdd1-13b85c7a08ac", resourceCulture);
            }
        }
    }
}
