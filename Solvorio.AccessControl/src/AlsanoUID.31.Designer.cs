namespace Solvorio.AccessControl {
    /// <summary>
    ///   یک کلاس پشتیبان برای جستجوی رشته‌های محلی سازی شده و غیره.
    /// </summary>
    // این کلاس به‌صورت خودکار توسط کلاس StronglyTypedResourceBuilder
    // که از طریق ابزاری مانند ResGen یا Visual Studio تولید شده است، ایجاد شده است.
    // برای اضافه کردن یا حذف یک عضو، فایل .ResX خود را ویرایش کرده و سپس دوباره
    // ResGen را با گزینه /str  اجرا کنید، یا پروژه VS خود را دوباره بسازید.
    internal partial class AlsanoUID {
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7dcd30a7-cd33-4044-ac43-2e9f05a74c30.
        /// </summary>
        internal static string _7dcd30a7_cd33_4044_ac43_2e9f05a74c30 {
            get {
                return ResourceManager.GetString("7dcd30a7-cd33-4044-ac43-2e9f05a74c30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7dcfe7af-699a-4c04-97d8-9ca85b75c4e2.
        /// </summary>
        internal static string _7dcfe7af_699a_4c04_97d8_9ca85b75c4e2 {
            get {
                return ResourceManager.GetString("7dcfe7af-699a-4c04-97d8-9ca85b75c4e2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7dd1939f-9525-4715-94b5-063edbcf746b.
        /// </summary>
        internal static string _7dd1939f_9525_4715_94b5_063edbcf746b {
            get {
                return ResourceManager.GetString("7dd1939f-9525-4715-94b5-063edbcf746b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7dd5ce9e-6458-478e-b84f-2667db2936fb.
        /// </summary>
        internal static string _7dd5ce9e_6458_478e_b84f_2667db2936fb {
            get {
                return ResourceManager.GetString("7dd5ce9e-6458-478e-b84f-2667db2936fb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7dd67e8d-5f66-4726-a39a-7715511418b3.
        /// </summary>
        internal static string _7dd67e8d_5f66_4726_a39a_7715511418b3 {
            get {
                return ResourceManager.GetString("7dd67e8d-5f66-4726-a39a-7715511418b3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7dd73435-7508-457e-baf0-6d387c29fba0.
        /// </summary>
        internal static string _7dd73435_7508_457e_baf0_6d387c29fba0 {
            get {
                return ResourceManager.GetString("7dd73435-7508-457e-baf0-6d387c29fba0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7de57503-31a7-49c2-8996-cf636f800fdf.
        /// </summary>
        internal static string _7de57503_31a7_49c2_8996_cf636f800fdf {
            get {
                return ResourceManager.GetString("7de57503-31a7-49c2-8996-cf636f800fdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7de5e78c-2b25-48d6-bdad-684d6608f4e9.
        /// </summary>
        internal static string _7de5e78c_2b25_48d6_bdad_684d6608f4e9 {
            get {
                return ResourceManager.GetString("7de5e78c-2b25-48d6-bdad-684d6608f4e9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ded9e55-513d-490e-92ea-fa6e899ea052.
        /// </summary>
        internal static string _7ded9e55_513d_490e_92ea_fa6e899ea052 {
            get {
                return ResourceManager.GetString("7ded9e55-513d-490e-92ea-fa6e899ea052", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7df061e7-5eb1-4a86-826c-8f14da53349a.
        /// </summary>
        internal static string _7df061e7_5eb1_4a86_826c_8f14da53349a {
            get {
                return ResourceManager.GetString("7df061e7-5eb1-4a86-826c-8f14da53349a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7dfbe16b-7f78-4cb7-8ddc-91728e4d333d.
        /// </summary>
        internal static string _7dfbe16b_7f78_4cb7_8ddc_91728e4d333d {
            get {
                return ResourceManager.GetString("7dfbe16b-7f78-4cb7-8ddc-91728e4d333d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e012029-997d-4400-880e-fbbeb836662c.
        /// </summary>
        internal static string _7e012029_997d_4400_880e_fbbeb836662c {
            get {
                return ResourceManager.GetString("7e012029-997d-4400-880e-fbbeb836662c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e02aff1-3134-4698-9ac2-103e6fb9b274.
        /// </summary>
        internal static string _7e02aff1_3134_4698_9ac2_103e6fb9b274 {
            get {
                return ResourceManager.GetString("7e02aff1-3134-4698-9ac2-103e6fb9b274", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e086372-82cc-47e5-b016-e986174d5594.
        /// </summary>
        internal static string _7e086372_82cc_47e5_b016_e986174d5594 {
            get {
                return ResourceManager.GetString("7e086372-82cc-47e5-b016-e986174d5594", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e098b95-6581-4ed8-990e-5ad4954e819c.
        /// </summary>
        internal static string _7e098b95_6581_4ed8_990e_5ad4954e819c {
            get {
                return ResourceManager.GetString("7e098b95-6581-4ed8-990e-5ad4954e819c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e0990b6-a907-4096-8812-26d13b89d94a.
        /// </summary>
        internal static string _7e0990b6_a907_4096_8812_26d13b89d94a {
            get {
                return ResourceManager.GetString("7e0990b6-a907-4096-8812-26d13b89d94a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e0c1185-1738-4f35-946b-e62b3f9e7f84.
        /// </summary>
        internal static string _7e0c1185_1738_4f35_946b_e62b3f9e7f84 {
            get {
                return ResourceManager.GetString("7e0c1185-1738-4f35-946b-e62b3f9e7f84", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e13dfe0-a17f-4596-b98f-52cfe6a81bd8.
        /// </summary>
        internal static string _7e13dfe0_a17f_4596_b98f_52cfe6a81bd8 {
            get {
                return ResourceManager.GetString("7e13dfe0-a17f-4596-b98f-52cfe6a81bd8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e17619e-d2eb-453d-85db-3e1e88393eae.
        /// </summary>
        internal static string _7e17619e_d2eb_453d_85db_3e1e88393eae {
            get {
                return ResourceManager.GetString("7e17619e-d2eb-453d-85db-3e1e88393eae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e19b9ad-8131-4de9-87e4-d6469217c8d7.
        /// </summary>
        internal static string _7e19b9ad_8131_4de9_87e4_d6469217c8d7 {
            get {
                return ResourceManager.GetString("7e19b9ad-8131-4de9-87e4-d6469217c8d7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e1eb150-0df2-4a9c-949b-6ccf58d888f6.
        /// </summary>
        internal static string _7e1eb150_0df2_4a9c_949b_6ccf58d888f6 {
            get {
                return ResourceManager.GetString("7e1eb150-0df2-4a9c-949b-6ccf58d888f6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e271bb6-88c1-4c1e-9582-ca255d79ae38.
        /// </summary>
        internal static string _7e271bb6_88c1_4c1e_9582_ca255d79ae38 {
            get {
                return ResourceManager.GetString("7e271bb6-88c1-4c1e-9582-ca255d79ae38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e31e88d-9454-48df-9305-d4ba301fe912.
        /// </summary>
        internal static string _7e31e88d_9454_48df_9305_d4ba301fe912 {
            get {
                return ResourceManager.GetString("7e31e88d-9454-48df-9305-d4ba301fe912", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e3322f4-50e7-4c54-bbdf-658c74bcfd06.
        /// </summary>
        internal static string _7e3322f4_50e7_4c54_bbdf_658c74bcfd06 {
            get {
                return ResourceManager.GetString("7e3322f4-50e7-4c54-bbdf-658c74bcfd06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e3968a7-49e2-4be3-b7f7-b7e89a5a30e1.
        /// </summary>
        internal static string _7e3968a7_49e2_4be3_b7f7_b7e89a5a30e1 {
            get {
                return ResourceManager.GetString("7e3968a7-49e2-4be3-b7f7-b7e89a5a30e1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e452058-4bf6-4461-a088-23bd7cff9c88.
        /// </summary>
        internal static string _7e452058_4bf6_4461_a088_23bd7cff9c88 {
            get {
                return ResourceManager.GetString("7e452058-4bf6-4461-a088-23bd7cff9c88", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e4d97c1-b701-4cd1-861f-40a8082dfe4e.
        /// </summary>
        internal static string _7e4d97c1_b701_4cd1_861f_40a8082dfe4e {
            get {
                return ResourceManager.GetString("7e4d97c1-b701-4cd1-861f-40a8082dfe4e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e59aae4-966d-4e07-a80f-a5ebf5dd1140.
        /// </summary>
        internal static string _7e59aae4_966d_4e07_a80f_a5ebf5dd1140 {
            get {
                return ResourceManager.GetString("7e59aae4-966d-4e07-a80f-a5ebf5dd1140", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e5e3f79-d32b-43cd-acd4-9fc988ff664d.
        /// </summary>
        internal static string _7e5e3f79_d32b_43cd_acd4_9fc988ff664d {
            get {
                return ResourceManager.GetString("7e5e3f79-d32b-43cd-acd4-9fc988ff664d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e627be6-666d-4f66-bf95-317f8b5de0c8.
        /// </summary>
        internal static string _7e627be6_666d_4f66_bf95_317f8b5de0c8 {
            get {
                return ResourceManager.GetString("7e627be6-666d-4f66-bf95-317f8b5de0c8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e62cb07-1f33-4590-a104-cfb57185f640.
        /// </summary>
        internal static string _7e62cb07_1f33_4590_a104_cfb57185f640 {
            get {
                return ResourceManager.GetString("7e62cb07-1f33-4590-a104-cfb57185f640", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e6413b1-d716-4743-a9ec-0c0d156dd34f.
        /// </summary>
        internal static string _7e6413b1_d716_4743_a9ec_0c0d156dd34f {
            get {
                return ResourceManager.GetString("7e6413b1-d716-4743-a9ec-0c0d156dd34f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e686c2d-4c23-4442-b52c-6e6543c15463.
        /// </summary>
        internal static string _7e686c2d_4c23_4442_b52c_6e6543c15463 {
            get {
                return ResourceManager.GetString("7e686c2d-4c23-4442-b52c-6e6543c15463", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e6b95b7-0173-4d0d-bc3d-f63153868511.
        /// </summary>
        internal static string _7e6b95b7_0173_4d0d_bc3d_f63153868511 {
            get {
                return ResourceManager.GetString("7e6b95b7-0173-4d0d-bc3d-f63153868511", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e71fb7a-05e7-498e-99f1-d56ad1f4ada8.
        /// </summary>
        internal static string _7e71fb7a_05e7_498e_99f1_d56ad1f4ada8 {
            get {
                return ResourceManager.GetString("7e71fb7a-05e7-498e-99f1-d56ad1f4ada8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e752727-b10f-4dc2-b74d-ddf18fd7363b.
        /// </summary>
        internal static string _7e752727_b10f_4dc2_b74d_ddf18fd7363b {
            get {
                return ResourceManager.GetString("7e752727-b10f-4dc2-b74d-ddf18fd7363b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e7c3f0a-2451-4c52-8e59-a18e8b09059e.
        /// </summary>
        internal static string _7e7c3f0a_2451_4c52_8e59_a18e8b09059e {
            get {
                return ResourceManager.GetString("7e7c3f0a-2451-4c52-8e59-a18e8b09059e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e7e1dcc-7494-482e-9e79-6af5494684b8.
        /// </summary>
        internal static string _7e7e1dcc_7494_482e_9e79_6af5494684b8 {
            get {
                return ResourceManager.GetString("7e7e1dcc-7494-482e-9e79-6af5494684b8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e84fe1a-3bdd-4b76-a91d-e42d85b65ae2.
        /// </summary>
        internal static string _7e84fe1a_3bdd_4b76_a91d_e42d85b65ae2 {
            get {
                return ResourceManager.GetString("7e84fe1a-3bdd-4b76-a91d-e42d85b65ae2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e888511-ee1d-444f-a4ed-65654448cd35.
        /// </summary>
        internal static string _7e888511_ee1d_444f_a4ed_65654448cd35 {
            get {
                return ResourceManager.GetString("7e888511-ee1d-444f-a4ed-65654448cd35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e8dc073-9eaa-4c8f-bac2-2bedb047d611.
        /// </summary>
        internal static string _7e8dc073_9eaa_4c8f_bac2_2bedb047d611 {
            get {
                return ResourceManager.GetString("7e8dc073-9eaa-4c8f-bac2-2bedb047d611", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e940fd8-f9c4-49a6-a1f7-a3f15dedecb0.
        /// </summary>
        internal static string _7e940fd8_f9c4_49a6_a1f7_a3f15dedecb0 {
            get {
                return ResourceManager.GetString("7e940fd8-f9c4-49a6-a1f7-a3f15dedecb0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e96d570-3937-4faf-9467-5ccdc35322f4.
        /// </summary>
        internal static string _7e96d570_3937_4faf_9467_5ccdc35322f4 {
            get {
                return ResourceManager.GetString("7e96d570-3937-4faf-9467-5ccdc35322f4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7e9c43b6-0cc3-4745-ae87-eea32a2f4ae3.
        /// </summary>
        internal static string _7e9c43b6_0cc3_4745_ae87_eea32a2f4ae3 {
            get {
                return ResourceManager.GetString("7e9c43b6-0cc3-4745-ae87-eea32a2f4ae3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ea45980-70f6-48a4-9115-c40bb81ede55.
        /// </summary>
        internal static string _7ea45980_70f6_48a4_9115_c40bb81ede55 {
            get {
                return ResourceManager.GetString("7ea45980-70f6-48a4-9115-c40bb81ede55", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ea51817-c16c-476b-9367-6e7b674b9789.
        /// </summary>
        internal static string _7ea51817_c16c_476b_9367_6e7b674b9789 {
            get {
                return ResourceManager.GetString("7ea51817-c16c-476b-9367-6e7b674b9789", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ea6acbd-b8c5-477d-9290-fbac4fbbcf86.
        /// </summary>
        internal static string _7ea6acbd_b8c5_477d_9290_fbac4fbbcf86 {
            get {
                return ResourceManager.GetString("7ea6acbd-b8c5-477d-9290-fbac4fbbcf86", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7eab5032-3374-4e0e-854b-32a13bd557d6.
        /// </summary>
        internal static string _7eab5032_3374_4e0e_854b_32a13bd557d6 {
            get {
                return ResourceManager.GetString("7eab5032-3374-4e0e-854b-32a13bd557d6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7eb42592-6f6b-4f06-bdde-84e7769c32d3.
        /// </summary>
        internal static string _7eb42592_6f6b_4f06_bdde_84e7769c32d3 {
            get {
                return ResourceManager.GetString("7eb42592-6f6b-4f06-bdde-84e7769c32d3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7eb7d0d0-701a-4f4e-9e00-8e97afd1d367.
        /// </summary>
        internal static string _7eb7d0d0_701a_4f4e_9e00_8e97afd1d367 {
            get {
                return ResourceManager.GetString("7eb7d0d0-701a-4f4e-9e00-8e97afd1d367", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ebe8835-2490-4464-b618-57f69a660dc3.
        /// </summary>
        internal static string _7ebe8835_2490_4464_b618_57f69a660dc3 {
            get {
                return ResourceManager.GetString("7ebe8835-2490-4464-b618-57f69a660dc3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ec5766a-7941-446f-93de-8a3e1f2324dc.
        /// </summary>
        internal static string _7ec5766a_7941_446f_93de_8a3e1f2324dc {
            get {
                return ResourceManager.GetString("7ec5766a-7941-446f-93de-8a3e1f2324dc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ecf2bac-e978-487b-8c42-0e9801fad90b.
        /// </summary>
        internal static string _7ecf2bac_e978_487b_8c42_0e9801fad90b {
            get {
                return ResourceManager.GetString("7ecf2bac-e978-487b-8c42-0e9801fad90b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ed9360e-ad68-4b7d-a586-9dbb6b6dcf01.
        /// </summary>
        internal static string _7ed9360e_ad68_4b7d_a586_9dbb6b6dcf01 {
            get {
                return ResourceManager.GetString("7ed9360e-ad68-4b7d-a586-9dbb6b6dcf01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ee8047a-5cb6-4437-a179-b5b8e673299a.
        /// </summary>
        internal static string _7ee8047a_5cb6_4437_a179_b5b8e673299a {
            get {
                return ResourceManager.GetString("7ee8047a-5cb6-4437-a179-b5b8e673299a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ee96f00-1578-4629-871b-bc4c0edeae25.
        /// </summary>
        internal static string _7ee96f00_1578_4629_871b_bc4c0edeae25 {
            get {
                return ResourceManager.GetString("7ee96f00-1578-4629-871b-bc4c0edeae25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7eef7f51-429d-439b-8cbb-3d783cc5b34a.
        /// </summary>
        internal static string _7eef7f51_429d_439b_8cbb_3d783cc5b34a {
            get {
                return ResourceManager.GetString("7eef7f51-429d-439b-8cbb-3d783cc5b34a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ef7704b-c454-4546-8da6-f1e22de2586f.
        /// </summary>
        internal static string _7ef7704b_c454_4546_8da6_f1e22de2586f {
            get {
                return ResourceManager.GetString("7ef7704b-c454-4546-8da6-f1e22de2586f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f041717-f943-45f1-bf14-d231081f58b9.
        /// </summary>
        internal static string _7f041717_f943_45f1_bf14_d231081f58b9 {
            get {
                return ResourceManager.GetString("7f041717-f943-45f1-bf14-d231081f58b9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f054db3-bc23-4e75-9db5-e94e5887d911.
        /// </summary>
        internal static string _7f054db3_bc23_4e75_9db5_e94e5887d911 {
            get {
                return ResourceManager.GetString("7f054db3-bc23-4e75-9db5-e94e5887d911", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f0592e9-a18f-4c6c-9c3e-0f9c567d0f75.
        /// </summary>
        internal static string _7f0592e9_a18f_4c6c_9c3e_0f9c567d0f75 {
            get {
                return ResourceManager.GetString("7f0592e9-a18f-4c6c-9c3e-0f9c567d0f75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f0c69ff-6e19-41e3-9f1f-908a94858c49.
        /// </summary>
        internal static string _7f0c69ff_6e19_41e3_9f1f_908a94858c49 {
            get {
                return ResourceManager.GetString("7f0c69ff-6e19-41e3-9f1f-908a94858c49", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f0d0d00-a496-4e7e-a15b-5a9b0e4a367e.
        /// </summary>
        internal static string _7f0d0d00_a496_4e7e_a15b_5a9b0e4a367e {
            get {
                return ResourceManager.GetString("7f0d0d00-a496-4e7e-a15b-5a9b0e4a367e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f0e55ed-fad2-4469-8fad-b5a8a83fcc74.
        /// </summary>
        internal static string _7f0e55ed_fad2_4469_8fad_b5a8a83fcc74 {
            get {
                return ResourceManager.GetString("7f0e55ed-fad2-4469-8fad-b5a8a83fcc74", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f0ec5e6-29b9-49c4-9d01-3d62edf2a642.
        /// </summary>
        internal static string _7f0ec5e6_29b9_49c4_9d01_3d62edf2a642 {
            get {
                return ResourceManager.GetString("7f0ec5e6-29b9-49c4-9d01-3d62edf2a642", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f1a61f5-d642-4577-a911-4954effac69e.
        /// </summary>
        internal static string _7f1a61f5_d642_4577_a911_4954effac69e {
            get {
                return ResourceManager.GetString("7f1a61f5-d642-4577-a911-4954effac69e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f2488c1-7444-41c5-ba3e-4119e6323cbd.
        /// </summary>
        internal static string _7f2488c1_7444_41c5_ba3e_4119e6323cbd {
            get {
                return ResourceManager.GetString("7f2488c1-7444-41c5-ba3e-4119e6323cbd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f2de194-aed6-4778-9ce7-090eee65c29a.
        /// </summary>
        internal static string _7f2de194_aed6_4778_9ce7_090eee65c29a {
            get {
                return ResourceManager.GetString("7f2de194-aed6-4778-9ce7-090eee65c29a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f3307dd-08f7-4e36-a2c7-7bc0a41cfe90.
        /// </summary>
        internal static string _7f3307dd_08f7_4e36_a2c7_7bc0a41cfe90 {
            get {
                return ResourceManager.GetString("7f3307dd-08f7-4e36-a2c7-7bc0a41cfe90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f375c52-9a18-4344-870d-ae63203212c7.
        /// </summary>
        internal static string _7f375c52_9a18_4344_870d_ae63203212c7 {
            get {
                return ResourceManager.GetString("7f375c52-9a18-4344-870d-ae63203212c7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f39b019-bff1-464e-b41a-44d72c8bdc8b.
        /// </summary>
        internal static string _7f39b019_bff1_464e_b41a_44d72c8bdc8b {
            get {
                return ResourceManager.GetString("7f39b019-bff1-464e-b41a-44d72c8bdc8b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f3a8852-b9a3-49d2-be3d-5e6cc00c6ee3.
        /// </summary>
        internal static string _7f3a8852_b9a3_49d2_be3d_5e6cc00c6ee3 {
            get {
                return ResourceManager.GetString("7f3a8852-b9a3-49d2-be3d-5e6cc00c6ee3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f3e0043-4ff5-4f1f-94ce-61a3388b74ed.
        /// </summary>
        internal static string _7f3e0043_4ff5_4f1f_94ce_61a3388b74ed {
            get {
                return ResourceManager.GetString("7f3e0043-4ff5-4f1f-94ce-61a3388b74ed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f3ee973-0bda-43d9-a7fd-7a52ee6533e1.
        /// </summary>
        internal static string _7f3ee973_0bda_43d9_a7fd_7a52ee6533e1 {
            get {
                return ResourceManager.GetString("7f3ee973-0bda-43d9-a7fd-7a52ee6533e1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f4ad5fa-2371-41da-94a0-17156c0f9e5f.
        /// </summary>
        internal static string _7f4ad5fa_2371_41da_94a0_17156c0f9e5f {
            get {
                return ResourceManager.GetString("7f4ad5fa-2371-41da-94a0-17156c0f9e5f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f4b1160-2def-4527-8ff3-c47a1f18f10f.
        /// </summary>
        internal static string _7f4b1160_2def_4527_8ff3_c47a1f18f10f {
            get {
                return ResourceManager.GetString("7f4b1160-2def-4527-8ff3-c47a1f18f10f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f4c4e12-8959-40a8-9038-418fafe8e5e3.
        /// </summary>
        internal static string _7f4c4e12_8959_40a8_9038_418fafe8e5e3 {
            get {
                return ResourceManager.GetString("7f4c4e12-8959-40a8-9038-418fafe8e5e3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f50f89e-08ec-4525-a943-e505d6c38622.
        /// </summary>
        internal static string _7f50f89e_08ec_4525_a943_e505d6c38622 {
            get {
                return ResourceManager.GetString("7f50f89e-08ec-4525-a943-e505d6c38622", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f5566eb-bb82-47ea-9c3a-165a61a2aeb0.
        /// </summary>
        internal static string _7f5566eb_bb82_47ea_9c3a_165a61a2aeb0 {
            get {
                return ResourceManager.GetString("7f5566eb-bb82-47ea-9c3a-165a61a2aeb0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f5653a3-7d8e-4131-ae69-dfe0a09ac2e4.
        /// </summary>
        internal static string _7f5653a3_7d8e_4131_ae69_dfe0a09ac2e4 {
            get {
                return ResourceManager.GetString("7f5653a3-7d8e-4131-ae69-dfe0a09ac2e4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f59fb05-2fc1-45e2-b7d6-6a655a6cb8dd.
        /// </summary>
        internal static string _7f59fb05_2fc1_45e2_b7d6_6a655a6cb8dd {
            get {
                return ResourceManager.GetString("7f59fb05-2fc1-45e2-b7d6-6a655a6cb8dd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f5b414a-7bcf-4c0a-a920-0576d413b04f.
        /// </summary>
        internal static string _7f5b414a_7bcf_4c0a_a920_0576d413b04f {
            get {
                return ResourceManager.GetString("7f5b414a-7bcf-4c0a-a920-0576d413b04f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f6a75fb-a4d0-41ef-a9ba-a986129a75fe.
        /// </summary>
        internal static string _7f6a75fb_a4d0_41ef_a9ba_a986129a75fe {
            get {
                return ResourceManager.GetString("7f6a75fb-a4d0-41ef-a9ba-a986129a75fe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f863c8e-ae84-4830-9a91-97ca5d198aa0.
        /// </summary>
        internal static string _7f863c8e_ae84_4830_9a91_97ca5d198aa0 {
            get {
                return ResourceManager.GetString("7f863c8e-ae84-4830-9a91-97ca5d198aa0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f876161-82c1-4ea1-b2ff-f5ea04dc558f.
        /// </summary>
        internal static string _7f876161_82c1_4ea1_b2ff_f5ea04dc558f {
            get {
                return ResourceManager.GetString("7f876161-82c1-4ea1-b2ff-f5ea04dc558f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f9261e5-efdd-45a0-bd5f-8cd8ac3c8634.
        /// </summary>
        internal static string _7f9261e5_efdd_45a0_bd5f_8cd8ac3c8634 {
            get {
                return ResourceManager.GetString("7f9261e5-efdd-45a0-bd5f-8cd8ac3c8634", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7f934827-3c46-4c58-964b-7b096b362e8b.
        /// </summary>
        internal static string _7f934827_3c46_4c58_964b_7b096b362e8b {
            get {
                return ResourceManager.GetString("7f934827-3c46-4c58-964b-7b096b362e8b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fa4bfe6-7ef1-4f5c-8a23-f6080f046316.
        /// </summary>
        internal static string _7fa4bfe6_7ef1_4f5c_8a23_f6080f046316 {
            get {
                return ResourceManager.GetString("7fa4bfe6-7ef1-4f5c-8a23-f6080f046316", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fa734b7-bd59-4667-bb1e-f7432707e842.
        /// </summary>
        internal static string _7fa734b7_bd59_4667_bb1e_f7432707e842 {
            get {
                return ResourceManager.GetString("7fa734b7-bd59-4667-bb1e-f7432707e842", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fa7cd4c-9db8-4f35-afe0-fdef7843902b.
        /// </summary>
        internal static string _7fa7cd4c_9db8_4f35_afe0_fdef7843902b {
            get {
                return ResourceManager.GetString("7fa7cd4c-9db8-4f35-afe0-fdef7843902b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7faa42a1-85e8-43a6-94cc-4688aa976d03.
        /// </summary>
        internal static string _7faa42a1_85e8_43a6_94cc_4688aa976d03 {
            get {
                return ResourceManager.GetString("7faa42a1-85e8-43a6-94cc-4688aa976d03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fab98ba-6e2c-489c-ae6f-09303d7ecd2a.
        /// </summary>
        internal static string _7fab98ba_6e2c_489c_ae6f_09303d7ecd2a {
            get {
                return ResourceManager.GetString("7fab98ba-6e2c-489c-ae6f-09303d7ecd2a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fab99dd-767d-46e3-ae11-7273d0753485.
        /// </summary>
        internal static string _7fab99dd_767d_46e3_ae11_7273d0753485 {
            get {
                return ResourceManager.GetString("7fab99dd-767d-46e3-ae11-7273d0753485", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fae6efe-3f64-4da1-a8ab-a7bf76b26907.
        /// </summary>
        internal static string _7fae6efe_3f64_4da1_a8ab_a7bf76b26907 {
            get {
                return ResourceManager.GetString("7fae6efe-3f64-4da1-a8ab-a7bf76b26907", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7faf7a1b-dd32-4f17-b6ce-a73dc0c66849.
        /// </summary>
        internal static string _7faf7a1b_dd32_4f17_b6ce_a73dc0c66849 {
            get {
                return ResourceManager.GetString("7faf7a1b-dd32-4f17-b6ce-a73dc0c66849", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fb7e3b8-1898-450f-a575-a30094c2bafe.
        /// </summary>
        internal static string _7fb7e3b8_1898_450f_a575_a30094c2bafe {
            get {
                return ResourceManager.GetString("7fb7e3b8-1898-450f-a575-a30094c2bafe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fb9d7c2-b0f9-4b6e-894b-7e5d8d1528fd.
        /// </summary>
        internal static string _7fb9d7c2_b0f9_4b6e_894b_7e5d8d1528fd {
            get {
                return ResourceManager.GetString("7fb9d7c2-b0f9-4b6e-894b-7e5d8d1528fd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fbb58f2-e502-47ac-abdd-46d0cb4590b5.
        /// </summary>
        internal static string _7fbb58f2_e502_47ac_abdd_46d0cb4590b5 {
            get {
                return ResourceManager.GetString("7fbb58f2-e502-47ac-abdd-46d0cb4590b5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fc4eeeb-4836-4074-9c39-765756a7bac9.
        /// </summary>
        internal static string _7fc4eeeb_4836_4074_9c39_765756a7bac9 {
            get {
                return ResourceManager.GetString("7fc4eeeb-4836-4074-9c39-765756a7bac9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fc981ea-c02e-4834-9010-76900520ea4a.
        /// </summary>
        internal static string _7fc981ea_c02e_4834_9010_76900520ea4a {
            get {
                return ResourceManager.GetString("7fc981ea-c02e-4834-9010-76900520ea4a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fcd09bf-b4fe-4581-b665-42edae36654b.
        /// </summary>
        internal static string _7fcd09bf_b4fe_4581_b665_42edae36654b {
            get {
                return ResourceManager.GetString("7fcd09bf-b4fe-4581-b665-42edae36654b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fd2a1ea-3dc0-42c8-9f64-a54dabd0de33.
        /// </summary>
        internal static string _7fd2a1ea_3dc0_42c8_9f64_a54dabd0de33 {
            get {
                return ResourceManager.GetString("7fd2a1ea-3dc0-42c8-9f64-a54dabd0de33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fdb20fd-ae79-4ec3-a851-da0cfa34a4cf.
        /// </summary>
        internal static string _7fdb20fd_ae79_4ec3_a851_da0cfa34a4cf {
            get {
                return ResourceManager.GetString("7fdb20fd-ae79-4ec3-a851-da0cfa34a4cf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fe4535d-3416-4281-a951-badb72d9114e.
        /// </summary>
        internal static string _7fe4535d_3416_4281_a951_badb72d9114e {
            get {
                return ResourceManager.GetString("7fe4535d-3416-4281-a951-badb72d9114e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fe9038e-95d3-49c0-b23a-5400bb8bdde5.
        /// </summary>
        internal static string _7fe9038e_95d3_49c0_b23a_5400bb8bdde5 {
            get {
                return ResourceManager.GetString("7fe9038e-95d3-49c0-b23a-5400bb8bdde5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7fe95270-42fd-4db4-bbb7-5444674a5b35.
        /// </summary>
        internal static string _7fe95270_42fd_4db4_bbb7_5444674a5b35 {
            get {
                return ResourceManager.GetString("7fe95270-42fd-4db4-bbb7-5444674a5b35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ff31e27-5912-40c2-8618-f3229cb359f9.
        /// </summary>
        internal static string _7ff31e27_5912_40c2_8618_f3229cb359f9 {
            get {
                return ResourceManager.GetString("7ff31e27-5912-40c2-8618-f3229cb359f9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ff61ae3-5189-4700-b07b-372fd18a2d5b.
        /// </summary>
        internal static string _7ff61ae3_5189_4700_b07b_372fd18a2d5b {
            get {
                return ResourceManager.GetString("7ff61ae3-5189-4700-b07b-372fd18a2d5b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 7ffa1ff6-c190-414d-8abf-1ead8324d20d.
        /// </summary>
        internal static string _7ffa1ff6_c190_414d_8abf_1ead8324d20d {
            get {
                return ResourceManager.GetString("7ffa1ff6-c190-414d-8abf-1ead8324d20d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 800778d5-51b8-4483-ad27-d71bbbaf989c.
        /// </summary>
        internal static string _800778d5_51b8_4483_ad27_d71bbbaf989c {
            get {
                return ResourceManager.GetString("800778d5-51b8-4483-ad27-d71bbbaf989c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 8007c565-dbcb-48d4-9e4a-1f439aa0b63a.
        /// </summary>
        internal static string _8007c565_dbcb_48d4_9e4a_1f439aa0b63a {
            get {
                return ResourceManager.GetString("8007c565-dbcb-48d4-9e4a-1f439aa0b63a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 801aa7a7-8c43-49aa-9ff1-c6bd48f62679.
        /// </summary>
        internal static string _801aa7a7_8c43_49aa_9ff1_c6bd48f62679 {
            get {
                return ResourceManager.GetString("801aa7a7-8c43-49aa-9ff1-c6bd48f62679", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 801f6251-c537-4c17-bee1-7caf7224de11.
        /// </summary>
        internal static string _801f6251_c537_4c17_bee1_7caf7224de11 {
            get {
                return ResourceManager.GetString("801f6251-c537-4c17-bee1-7caf7224de11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80256ca3-e213-4ec3-b9f0-ba0c1609a3a9.
        /// </summary>
        internal static string _80256ca3_e213_4ec3_b9f0_ba0c1609a3a9 {
            get {
                return ResourceManager.GetString("80256ca3-e213-4ec3-b9f0-ba0c1609a3a9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 802a449b-6329-4778-a1e5-91992af3cfe0.
        /// </summary>
        internal static string _802a449b_6329_4778_a1e5_91992af3cfe0 {
            get {
                return ResourceManager.GetString("802a449b-6329-4778-a1e5-91992af3cfe0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 8035b3bb-1e5e-434a-b69e-b6e0fad4f117.
        /// </summary>
        internal static string _8035b3bb_1e5e_434a_b69e_b6e0fad4f117 {
            get {
                return ResourceManager.GetString("8035b3bb-1e5e-434a-b69e-b6e0fad4f117", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 8037fa59-f2d8-4db9-bf6a-62c1645afb93.
        /// </summary>
        internal static string _8037fa59_f2d8_4db9_bf6a_62c1645afb93 {
            get {
                return ResourceManager.GetString("8037fa59-f2d8-4db9-bf6a-62c1645afb93", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 803add9d-c967-47a6-8e87-69fac000c704.
        /// </summary>
        internal static string _803add9d_c967_47a6_8e87_69fac000c704 {
            get {
                return ResourceManager.GetString("803add9d-c967-47a6-8e87-69fac000c704", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80457f35-e11a-4bfb-8413-35e51028cf72.
        /// </summary>
        internal static string _80457f35_e11a_4bfb_8413_35e51028cf72 {
            get {
                return ResourceManager.GetString("80457f35-e11a-4bfb-8413-35e51028cf72", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 8046256f-ac54-4f0f-bf58-48c8c72704c2.
        /// </summary>
        internal static string _8046256f_ac54_4f0f_bf58_48c8c72704c2 {
            get {
                return ResourceManager.GetString("8046256f-ac54-4f0f-bf58-48c8c72704c2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 804a83f6-dbf9-4155-950a-db97098a5b88.
        /// </summary>
        internal static string _804a83f6_dbf9_4155_950a_db97098a5b88 {
            get {
                return ResourceManager.GetString("804a83f6-dbf9-4155-950a-db97098a5b88", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80515fa6-8aa9-4029-92d9-3eb788667455.
        /// </summary>
        internal static string _80515fa6_8aa9_4029_92d9_3eb788667455 {
            get {
                return ResourceManager.GetString("80515fa6-8aa9-4029-92d9-3eb788667455", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80541bb7-5950-4317-8afb-9e385a592bfc.
        /// </summary>
        internal static string _80541bb7_5950_4317_8afb_9e385a592bfc {
            get {
                return ResourceManager.GetString("80541bb7-5950-4317-8afb-9e385a592bfc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 8057dd58-2958-46ce-a4dd-cb410bc97b37.
        /// </summary>
        internal static string _8057dd58_2958_46ce_a4dd_cb410bc97b37 {
            get {
                return ResourceManager.GetString("8057dd58-2958-46ce-a4dd-cb410bc97b37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 805aeeb0-e0c3-4d15-89e7-16a84fc51ff3.
        /// </summary>
        internal static string _805aeeb0_e0c3_4d15_89e7_16a84fc51ff3 {
            get {
                return ResourceManager.GetString("805aeeb0-e0c3-4d15-89e7-16a84fc51ff3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80655d48-947a-4889-b520-a18a93a70021.
        /// </summary>
        internal static string _80655d48_947a_4889_b520_a18a93a70021 {
            get {
                return ResourceManager.GetString("80655d48-947a-4889-b520-a18a93a70021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80675c27-4efc-4935-9134-68740b44bdeb.
        /// </summary>
        internal static string _80675c27_4efc_4935_9134_68740b44bdeb {
            get {
                return ResourceManager.GetString("80675c27-4efc-4935-9134-68740b44bdeb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80722103-f41e-4da2-b26d-0a91d29984bf.
        /// </summary>
        internal static string _80722103_f41e_4da2_b26d_0a91d29984bf {
            get {
                return ResourceManager.GetString("80722103-f41e-4da2-b26d-0a91d29984bf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80767cf8-b022-4c13-9368-efbcfb671ad9.
        /// </summary>
        internal static string _80767cf8_b022_4c13_9368_efbcfb671ad9 {
            get {
                return ResourceManager.GetString("80767cf8-b022-4c13-9368-efbcfb671ad9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80773f36-8feb-4161-9511-0a92b6407eda.
        /// </summary>
        internal static string _80773f36_8feb_4161_9511_0a92b6407eda {
            get {
                return ResourceManager.GetString("80773f36-8feb-4161-9511-0a92b6407eda", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 807c0fda-0a7f-4163-9747-d1c75a6d15e7.
        /// </summary>
        internal static string _807c0fda_0a7f_4163_9747_d1c75a6d15e7 {
            get {
                return ResourceManager.GetString("807c0fda-0a7f-4163-9747-d1c75a6d15e7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 807eb5ad-0eb2-4762-9129-a13607b2eae0.
        /// </summary>
        internal static string _807eb5ad_0eb2_4762_9129_a13607b2eae0 {
            get {
                return ResourceManager.GetString("807eb5ad-0eb2-4762-9129-a13607b2eae0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80811bd3-5f2e-4c2a-aa96-bb733f88632b.
        /// </summary>
        internal static string _80811bd3_5f2e_4c2a_aa96_bb733f88632b {
            get {
                return ResourceManager.GetString("80811bd3-5f2e-4c2a-aa96-bb733f88632b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 808fb43d-0f31-4c46-a2df-c70f1e3dacd3.
        /// </summary>
        internal static string _808fb43d_0f31_4c46_a2df_c70f1e3dacd3 {
            get {
                return ResourceManager.GetString("808fb43d-0f31-4c46-a2df-c70f1e3dacd3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 809b1b22-ff52-49a7-8448-2a81fff239e7.
        /// </summary>
        internal static string _809b1b22_ff52_49a7_8448_2a81fff239e7 {
            get {
                return ResourceManager.GetString("809b1b22-ff52-49a7-8448-2a81fff239e7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80a4b2be-ffc7-4a6e-8639-2302da6ff7c5.
        /// </summary>
        internal static string _80a4b2be_ffc7_4a6e_8639_2302da6ff7c5 {
            get {
                return ResourceManager.GetString("80a4b2be-ffc7-4a6e-8639-2302da6ff7c5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80a6c674-1a3d-4a86-bce3-586978f0f088.
        /// </summary>
        internal static string _80a6c674_1a3d_4a86_bce3_586978f0f088 {
            get {
                return ResourceManager.GetString("80a6c674-1a3d-4a86-bce3-586978f0f088", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80aaedf9-0144-435e-a520-d30bb8d696ab.
        /// </summary>
        internal static string _80aaedf9_0144_435e_a520_d30bb8d696ab {
            get {
                return ResourceManager.GetString("80aaedf9-0144-435e-a520-d30bb8d696ab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   بازگرداندن رشته محلی شده برای 80b3395b-1437-4a62-8df1-395583632f5f.
        /// </summary>
        internal static string _80b3395b_1437_4a62_8df1_395583632f5f {
            get {
                return ResourceManager.GetString("80b3395b-1437-4a62-8df1-395583632f5f", resourceCulture);
            }
        }

        internal static string _80ba4b6d_c594_4d8a_8388_eb2c653e8851 {
            get {
                return ResourceManager.GetString("80ba4b6d-c594-4d8a-8388-eb2c653e8851", resourceCulture);
            }
        }
    }
}
