namespace iPaper.Forms
{
    partial class SpecialDevelopmentsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem1 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem2 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem3 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem4 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem5 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem6 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem7 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem8 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem9 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem10 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem20 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem11 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem22 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem23 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem12 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem24 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem25 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem13 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem26 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem27 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem14 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem28 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem29 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem15 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem30 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem31 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem16 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem32 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem33 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem17 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem34 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem35 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem18 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem36 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem19 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem37 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem19 = new DevExpress.Utils.ToolTipSeparatorItem();
            DevExpress.Utils.ToolTipItem toolTipItem38 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecialDevelopmentsForm));
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ImportSAPbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ImportB2BbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ImportSupplierOrContactbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.MailTemplatesbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.MailBoxbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.BinnaclebarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.DeleteSAPRecordsbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.PaymentsExcludedFromPaymentsComplementbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ModifySAPInterfaseRecordsbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ExcludeErrorValidationSupplierbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.SupplierExclusionbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ChangeSchemabarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ExcludeCreditNoteFromSAPInterfasebarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.FilterForTaxMailboxbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.PaymentComplementsReportbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ReportsbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage3 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.DirectoryConfigurationbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.AutomaticSAPAndB2BConfigurationbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage4 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup7 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.VerifyTablesbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItem5 = new DevExpress.XtraBars.BarSubItem();
            this.ConfDirbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ConfAutoSAPB2BbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem6 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItem7 = new DevExpress.XtraBars.BarSubItem();
            this.ImpSAPbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ImpB2BbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ImpProvContbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.PlantiCorrebarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.BanCorrebarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.BitRegbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.EliRegSAPbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.PagExCompPagbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ModRegIntSAPbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ExProvValErrorbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ExProvbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.CaSchbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ExNCIntSAPbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.RepBuzTribarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.RepComPagbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.RepbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem4 = new DevExpress.XtraBars.BarSubItem();
            this.CHKbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallImageStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainApplicationMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ApplicationButtonDropDownControl = this.popupMenu1;
            this.RibbonControl.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("RibbonControl.ApplicationButtonImageOptions.Image")));
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItem1,
            this.barSubItem2,
            this.barSubItem3,
            this.barSubItem4,
            this.barSubItem5,
            this.barSubItem6,
            this.barSubItem7,
            this.CHKbarButtonItem,
            this.VerifyTablesbarButtonItem,
            this.ImportSAPbarButtonItem,
            this.ImportB2BbarButtonItem,
            this.ImportSupplierOrContactbarButtonItem,
            this.FilterForTaxMailboxbarButtonItem,
            this.PaymentComplementsReportbarButtonItem,
            this.DirectoryConfigurationbarButtonItem,
            this.AutomaticSAPAndB2BConfigurationbarButtonItem,
            this.ReportsbarButtonItem,
            this.MailTemplatesbarButtonItem,
            this.MailBoxbarButtonItem,
            this.BinnaclebarButtonItem,
            this.DeleteSAPRecordsbarButtonItem,
            this.PaymentsExcludedFromPaymentsComplementbarButtonItem,
            this.ModifySAPInterfaseRecordsbarButtonItem,
            this.ExcludeErrorValidationSupplierbarButtonItem,
            this.SupplierExclusionbarButtonItem,
            this.ChangeSchemabarButtonItem,
            this.ExcludeCreditNoteFromSAPInterfasebarButtonItem,
            this.ImpSAPbarButtonItem,
            this.ImpB2BbarButtonItem,
            this.ImpProvContbarButtonItem,
            this.PlantiCorrebarButtonItem,
            this.BanCorrebarButtonItem,
            this.BitRegbarButtonItem,
            this.EliRegSAPbarButtonItem,
            this.PagExCompPagbarButtonItem,
            this.ModRegIntSAPbarButtonItem,
            this.ExProvValErrorbarButtonItem,
            this.ExProvbarButtonItem,
            this.CaSchbarButtonItem,
            this.ExNCIntSAPbarButtonItem,
            this.RepBuzTribarButtonItem,
            this.RepComPagbarButtonItem,
            this.RepbarButtonItem,
            this.ConfDirbarButtonItem,
            this.ConfAutoSAPB2BbarButtonItem});
            this.RibbonControl.MaxItemId = 94;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1,
            this.ribbonPage2,
            this.ribbonPage3,
            this.ribbonPage4});
            this.RibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.RibbonControl.SearchEditItem.EditWidth = 150;
            this.RibbonControl.SearchEditItem.Id = -5000;
            this.RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.RibbonControl.Size = new System.Drawing.Size(819, 143);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // MainDefaultLookAndFeel
            // 
            this.MainDefaultLookAndFeel.LookAndFeel.SkinName = "DevExpress Style";
            // 
            // LargeImage
            // 
            this.LargeImage.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("LargeImage.ImageStream")));
            this.LargeImage.Images.SetKeyName(0, "Documents New_32x32.png");
            this.LargeImage.Images.SetKeyName(1, "Documents Timestamp_32x32.png");
            this.LargeImage.Images.SetKeyName(2, "Documents Check Out_32x32.png");
            this.LargeImage.Images.SetKeyName(3, "Documents Check_32x32.png");
            this.LargeImage.Images.SetKeyName(4, "Documents Delete_32x32.png");
            this.LargeImage.Images.SetKeyName(5, "Perspective Save Configuration_32x32.png");
            this.LargeImage.Images.SetKeyName(6, "Group_32x32.png");
            this.LargeImage.Images.SetKeyName(7, "Shipping 2.png");
            this.LargeImage.Images.SetKeyName(8, "Software.png");
            this.LargeImage.Images.SetKeyName(9, "Bank 2 Add_32x32.png");
            this.LargeImage.Images.SetKeyName(10, "Building_32x32.png");
            this.LargeImage.Images.SetKeyName(11, "Graphic-Design_32x32.png");
            this.LargeImage.Images.SetKeyName(12, "Industrial_32x32.png");
            this.LargeImage.Images.SetKeyName(13, "Industrial-2_32x32.png");
            this.LargeImage.Images.SetKeyName(14, "Mathematics_32x32.png");
            this.LargeImage.Images.SetKeyName(15, "Printing-and-Publishing_32x32.png");
            this.LargeImage.Images.SetKeyName(16, "Security_32x32.png");
            this.LargeImage.Images.SetKeyName(17, "Mail List.png");
            this.LargeImage.Images.SetKeyName(18, "Logout.png");
            this.LargeImage.Images.SetKeyName(19, "Check Book.png");
            this.LargeImage.Images.SetKeyName(20, "confg_32.png");
            // 
            // SmallImageStatus
            // 
            this.SmallImageStatus.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("SmallImageStatus.ImageStream")));
            this.SmallImageStatus.Images.SetKeyName(0, "User 3_12x12.png");
            this.SmallImageStatus.Images.SetKeyName(1, "Software.png");
            this.SmallImageStatus.Images.SetKeyName(2, "Window.png");
            this.SmallImageStatus.Images.SetKeyName(3, "Symbol New.png");
            this.SmallImageStatus.Images.SetKeyName(4, "Symbol Information 2.png");
            this.SmallImageStatus.Images.SetKeyName(5, "Email Edit 2.png");
            this.SmallImageStatus.Images.SetKeyName(6, "Flag.png");
            // 
            // XtraMinetraToolBar1
            // 
            this.XtraMinetraToolBar1.Location = new System.Drawing.Point(772, 143);
            this.XtraMinetraToolBar1.Size = new System.Drawing.Size(47, 286);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "A. General";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.ImportSAPbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.ImportB2BbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.ImportSupplierOrContactbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.MailTemplatesbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.MailBoxbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.BinnaclebarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.DeleteSAPRecordsbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.PaymentsExcludedFromPaymentsComplementbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.ModifySAPInterfaseRecordsbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.ExcludeErrorValidationSupplierbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.SupplierExclusionbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.ChangeSchemabarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.ExcludeCreditNoteFromSAPInterfasebarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Formularios";
            // 
            // ImportSAPbarButtonItem
            // 
            this.ImportSAPbarButtonItem.Caption = "Importación SAP";
            this.ImportSAPbarButtonItem.Id = 58;
            this.ImportSAPbarButtonItem.Name = "ImportSAPbarButtonItem";
            toolTipTitleItem1.Text = "Importación SAP";
            toolTipItem1.Text = "Permite importar registros de SAP por medio de un archivo .TXT.";
            toolTipItem2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem2.Appearance.Options.UseFont = true;
            toolTipItem2.Text = "Contoso Software";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            superToolTip1.Items.Add(toolTipSeparatorItem1);
            superToolTip1.Items.Add(toolTipItem2);
            this.ImportSAPbarButtonItem.SuperTip = superToolTip1;
            this.ImportSAPbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ImportSAPbarButtonItem_ItemClick);
            // 
            // ImportB2BbarButtonItem
            // 
            this.ImportB2BbarButtonItem.Caption = "Importación B2B";
            this.ImportB2BbarButtonItem.Id = 59;
            this.ImportB2BbarButtonItem.Name = "ImportB2BbarButtonItem";
            toolTipTitleItem2.Text = "Importación B2B";
            toolTipItem3.Text = "Permite importar archivos xml del sistema B2B.";
            toolTipItem4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem4.Appearance.Options.UseFont = true;
            toolTipItem4.Text = "Contoso Software";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem3);
            superToolTip2.Items.Add(toolTipSeparatorItem2);
            superToolTip2.Items.Add(toolTipItem4);
            this.ImportB2BbarButtonItem.SuperTip = superToolTip2;
            this.ImportB2BbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ImportB2BbarButtonItem_ItemClick);
            // 
            // ImportSupplierOrContactbarButtonItem
            // 
            this.ImportSupplierOrContactbarButtonItem.Caption = "Importar Proveedores/Contactos";
            this.ImportSupplierOrContactbarButtonItem.Id = 60;
            this.ImportSupplierOrContactbarButtonItem.Name = "ImportSupplierOrContactbarButtonItem";
            toolTipTitleItem3.Text = "Importar Proveedores/Contactos";
            toolTipItem5.Text = "Permite importar proveedores o contactos por medio de un archivo Excel (.xlsx).";
            toolTipItem6.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem6.Appearance.Options.UseFont = true;
            toolTipItem6.Text = "Contoso Software";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem5);
            superToolTip3.Items.Add(toolTipSeparatorItem3);
            superToolTip3.Items.Add(toolTipItem6);
            this.ImportSupplierOrContactbarButtonItem.SuperTip = superToolTip3;
            this.ImportSupplierOrContactbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ImportSupplierOrContactbarButtonItem_ItemClick);
            // 
            // MailTemplatesbarButtonItem
            // 
            this.MailTemplatesbarButtonItem.Caption = "Plantillas de Correos";
            this.MailTemplatesbarButtonItem.Id = 66;
            this.MailTemplatesbarButtonItem.Name = "MailTemplatesbarButtonItem";
            toolTipTitleItem4.Text = "Plantillas de Correo";
            toolTipItem7.Text = "Permite listar las plantillas de correo y poder editarlas.";
            toolTipItem8.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem8.Appearance.Options.UseFont = true;
            toolTipItem8.Text = "Contoso Software";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem7);
            superToolTip4.Items.Add(toolTipSeparatorItem4);
            superToolTip4.Items.Add(toolTipItem8);
            this.MailTemplatesbarButtonItem.SuperTip = superToolTip4;
            this.MailTemplatesbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MailTemplatesbarButtonItem_ItemClick);
            // 
            // MailBoxbarButtonItem
            // 
            this.MailBoxbarButtonItem.Caption = "Bandeja de Correos";
            this.MailBoxbarButtonItem.Id = 67;
            this.MailBoxbarButtonItem.Name = "MailBoxbarButtonItem";
            toolTipTitleItem5.Text = "Bandeja de Correos";
            toolTipItem9.Text = "Lista el histórico de correos enviados.";
            toolTipItem10.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem10.Appearance.Options.UseFont = true;
            toolTipItem10.Text = "Contoso Software";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem9);
            superToolTip5.Items.Add(toolTipSeparatorItem5);
            superToolTip5.Items.Add(toolTipItem10);
            this.MailBoxbarButtonItem.SuperTip = superToolTip5;
            this.MailBoxbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MailBoxbarButtonItem_ItemClick);
            // 
            // BinnaclebarButtonItem
            // 
            this.BinnaclebarButtonItem.Caption = "Bitácora de Registros";
            this.BinnaclebarButtonItem.Id = 68;
            this.BinnaclebarButtonItem.Name = "BinnaclebarButtonItem";
            toolTipTitleItem6.Text = "Bitácora de Registros";
            toolTipItem11.Text = "Lista la bitácora de los registros.";
            toolTipItem12.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem12.Appearance.Options.UseFont = true;
            toolTipItem12.Text = "Contoso Software";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem11);
            superToolTip6.Items.Add(toolTipSeparatorItem6);
            superToolTip6.Items.Add(toolTipItem12);
            this.BinnaclebarButtonItem.SuperTip = superToolTip6;
            this.BinnaclebarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BinnaclebarButtonItem_ItemClick);
            // 
            // DeleteSAPRecordsbarButtonItem
            // 
            this.DeleteSAPRecordsbarButtonItem.Caption = "Eliminar Registros de SAP";
            this.DeleteSAPRecordsbarButtonItem.Id = 69;
            this.DeleteSAPRecordsbarButtonItem.Name = "DeleteSAPRecordsbarButtonItem";
            toolTipTitleItem7.Text = "Eliminar Registros de SAP";
            toolTipItem13.Text = "Permite eliminar los registros de SAP.";
            toolTipItem14.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem14.Appearance.Options.UseFont = true;
            toolTipItem14.Text = "Contoso Software";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem13);
            superToolTip7.Items.Add(toolTipSeparatorItem7);
            superToolTip7.Items.Add(toolTipItem14);
            this.DeleteSAPRecordsbarButtonItem.SuperTip = superToolTip7;
            this.DeleteSAPRecordsbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteSAPRecordsbarButtonItem_ItemClick);
            // 
            // PaymentsExcludedFromPaymentsComplementbarButtonItem
            // 
            this.PaymentsExcludedFromPaymentsComplementbarButtonItem.Caption = "Pagos Excluidos del Complemento de Pagos";
            this.PaymentsExcludedFromPaymentsComplementbarButtonItem.Id = 70;
            this.PaymentsExcludedFromPaymentsComplementbarButtonItem.Name = "PaymentsExcludedFromPaymentsComplementbarButtonItem";
            toolTipTitleItem8.Text = "Pagos Excluidos del Complementos de Pagos";
            toolTipItem15.Text = "Lista los pagos excluidos del reporte de complementos de pagos AP.";
            toolTipItem16.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem16.Appearance.Options.UseFont = true;
            toolTipItem16.Text = "Contoso Software";
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem15);
            superToolTip8.Items.Add(toolTipSeparatorItem8);
            superToolTip8.Items.Add(toolTipItem16);
            this.PaymentsExcludedFromPaymentsComplementbarButtonItem.SuperTip = superToolTip8;
            this.PaymentsExcludedFromPaymentsComplementbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PaymentsExcludedFromPaymentsComplementbarButtonItem_ItemClick);
            // 
            // ModifySAPInterfaseRecordsbarButtonItem
            // 
            this.ModifySAPInterfaseRecordsbarButtonItem.Caption = "Modificar Registros de Interfase SAP";
            this.ModifySAPInterfaseRecordsbarButtonItem.Id = 71;
            this.ModifySAPInterfaseRecordsbarButtonItem.Name = "ModifySAPInterfaseRecordsbarButtonItem";
            toolTipTitleItem9.Text = "Modificar Registros de Interfase SAP";
            toolTipItem17.Text = "Permite modificar los registros del interfase SAP.";
            toolTipItem18.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem18.Appearance.Options.UseFont = true;
            toolTipItem18.Text = "Contoso Software";
            superToolTip9.Items.Add(toolTipTitleItem9);
            superToolTip9.Items.Add(toolTipItem17);
            superToolTip9.Items.Add(toolTipSeparatorItem9);
            superToolTip9.Items.Add(toolTipItem18);
            this.ModifySAPInterfaseRecordsbarButtonItem.SuperTip = superToolTip9;
            this.ModifySAPInterfaseRecordsbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ModifySAPInterfaseRecordsbarButtonItem_ItemClick);
            // 
            // ExcludeErrorValidationSupplierbarButtonItem
            // 
            this.ExcludeErrorValidationSupplierbarButtonItem.Caption = "Excluir Proveedor de Validación de Errores";
            this.ExcludeErrorValidationSupplierbarButtonItem.Id = 72;
            this.ExcludeErrorValidationSupplierbarButtonItem.Name = "ExcludeErrorValidationSupplierbarButtonItem";
            toolTipTitleItem10.Text = "Excluir Proveedor de Validación de Errores";
            toolTipItem19.Text = "Permite excluir los preveedores de la validación de errores.";
            toolTipItem20.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem20.Appearance.Options.UseFont = true;
            toolTipItem20.Text = "Contoso Software";
            superToolTip10.Items.Add(toolTipTitleItem10);
            superToolTip10.Items.Add(toolTipItem19);
            superToolTip10.Items.Add(toolTipSeparatorItem10);
            superToolTip10.Items.Add(toolTipItem20);
            this.ExcludeErrorValidationSupplierbarButtonItem.SuperTip = superToolTip10;
            this.ExcludeErrorValidationSupplierbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExcludeErrorValidationSupplierbarButtonItem_ItemClick);
            // 
            // SupplierExclusionbarButtonItem
            // 
            this.SupplierExclusionbarButtonItem.Caption = "Exclusión de Proveedores";
            this.SupplierExclusionbarButtonItem.Id = 73;
            this.SupplierExclusionbarButtonItem.Name = "SupplierExclusionbarButtonItem";
            toolTipTitleItem11.Text = "Excluir Proveedores";
            toolTipItem21.Text = "Permite Excluir Proveedores.";
            toolTipItem22.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem22.Appearance.Options.UseFont = true;
            toolTipItem22.Text = "Contoso Software";
            superToolTip11.Items.Add(toolTipTitleItem11);
            superToolTip11.Items.Add(toolTipItem21);
            superToolTip11.Items.Add(toolTipSeparatorItem11);
            superToolTip11.Items.Add(toolTipItem22);
            this.SupplierExclusionbarButtonItem.SuperTip = superToolTip11;
            this.SupplierExclusionbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SupplierExclusionbarButtonItem_ItemClick);
            // 
            // ChangeSchemabarButtonItem
            // 
            this.ChangeSchemabarButtonItem.Caption = "Cambiar Schema a [dbo]";
            this.ChangeSchemabarButtonItem.Id = 74;
            this.ChangeSchemabarButtonItem.Name = "ChangeSchemabarButtonItem";
            toolTipTitleItem12.Text = "Cambiar Schema a [dbo]";
            toolTipItem23.Text = "Permite cambiar el esquema de la base de datos a dbo.";
            toolTipItem24.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem24.Appearance.Options.UseFont = true;
            toolTipItem24.Text = "Contoso Software";
            superToolTip12.Items.Add(toolTipTitleItem12);
            superToolTip12.Items.Add(toolTipItem23);
            superToolTip12.Items.Add(toolTipSeparatorItem12);
            superToolTip12.Items.Add(toolTipItem24);
            this.ChangeSchemabarButtonItem.SuperTip = superToolTip12;
            this.ChangeSchemabarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ChangeSchemabarButtonItem_ItemClick);
            // 
            // ExcludeCreditNoteFromSAPInterfasebarButtonItem
            // 
            this.ExcludeCreditNoteFromSAPInterfasebarButtonItem.Caption = "Excluir NC de Interfase SAP";
            this.ExcludeCreditNoteFromSAPInterfasebarButtonItem.Id = 75;
            this.ExcludeCreditNoteFromSAPInterfasebarButtonItem.Name = "ExcludeCreditNoteFromSAPInterfasebarButtonItem";
            toolTipTitleItem13.Text = "Excluir NC de Interfase SAP";
            toolTipItem25.Text = "Permite excluir las notas de crédito de interfase SAP.";
            toolTipItem26.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem26.Appearance.Options.UseFont = true;
            toolTipItem26.Text = "Contoso Software";
            superToolTip13.Items.Add(toolTipTitleItem13);
            superToolTip13.Items.Add(toolTipItem25);
            superToolTip13.Items.Add(toolTipSeparatorItem13);
            superToolTip13.Items.Add(toolTipItem26);
            this.ExcludeCreditNoteFromSAPInterfasebarButtonItem.SuperTip = superToolTip13;
            this.ExcludeCreditNoteFromSAPInterfasebarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExcludeCreditNoteFromSAPInterfasebarButtonItem_ItemClick);
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup2});
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "B. Reportes";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.FilterForTaxMailboxbarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.PaymentComplementsReportbarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.ReportsbarButtonItem);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Reportes";
            // 
            // FilterForTaxMailboxbarButtonItem
            // 
            this.FilterForTaxMailboxbarButtonItem.Caption = "Reporte Buzón Tributario";
            this.FilterForTaxMailboxbarButtonItem.Id = 61;
            this.FilterForTaxMailboxbarButtonItem.Name = "FilterForTaxMailboxbarButtonItem";
            toolTipTitleItem14.Text = "Reporte Buzón Tributario";
            toolTipItem27.Text = "Filtros para reporte de buzón tributario.";
            toolTipItem28.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem28.Appearance.Options.UseFont = true;
            toolTipItem28.Text = "Contoso Software";
            superToolTip14.Items.Add(toolTipTitleItem14);
            superToolTip14.Items.Add(toolTipItem27);
            superToolTip14.Items.Add(toolTipSeparatorItem14);
            superToolTip14.Items.Add(toolTipItem28);
            this.FilterForTaxMailboxbarButtonItem.SuperTip = superToolTip14;
            this.FilterForTaxMailboxbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterForTaxMailboxbarButtonItem_ItemClick);
            // 
            // PaymentComplementsReportbarButtonItem
            // 
            this.PaymentComplementsReportbarButtonItem.Caption = "Reporte de Complementos de Pagos";
            this.PaymentComplementsReportbarButtonItem.Id = 62;
            this.PaymentComplementsReportbarButtonItem.Name = "PaymentComplementsReportbarButtonItem";
            toolTipTitleItem15.Text = "Reporte de Complementos de Pagos AP";
            toolTipItem29.Text = "Filtro para reporte de complementos de pagos SAP vs SAT.";
            toolTipItem30.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem30.Appearance.Options.UseFont = true;
            toolTipItem30.Text = "Contoso Software";
            superToolTip15.Items.Add(toolTipTitleItem15);
            superToolTip15.Items.Add(toolTipItem29);
            superToolTip15.Items.Add(toolTipSeparatorItem15);
            superToolTip15.Items.Add(toolTipItem30);
            this.PaymentComplementsReportbarButtonItem.SuperTip = superToolTip15;
            this.PaymentComplementsReportbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PaymentComplementsReportbarButtonItem_ItemClick);
            // 
            // ReportsbarButtonItem
            // 
            this.ReportsbarButtonItem.Caption = "Reportes";
            this.ReportsbarButtonItem.Id = 65;
            this.ReportsbarButtonItem.Name = "ReportsbarButtonItem";
            toolTipTitleItem16.Text = "Reportes";
            toolTipItem31.Text = "Permite listar los reportes.";
            toolTipItem32.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem32.Appearance.Options.UseFont = true;
            toolTipItem32.Text = "Contoso Software";
            superToolTip16.Items.Add(toolTipTitleItem16);
            superToolTip16.Items.Add(toolTipItem31);
            superToolTip16.Items.Add(toolTipSeparatorItem16);
            superToolTip16.Items.Add(toolTipItem32);
            this.ReportsbarButtonItem.SuperTip = superToolTip16;
            this.ReportsbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReportsbarButtonItem_ItemClick);
            // 
            // ribbonPage3
            // 
            this.ribbonPage3.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup3,
            this.ribbonPageGroup4,
            this.ribbonPageGroup5,
            this.ribbonPageGroup6});
            this.ribbonPage3.Name = "ribbonPage3";
            this.ribbonPage3.Text = "C. Configuración";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.DirectoryConfigurationbarButtonItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.AutomaticSAPAndB2BConfigurationbarButtonItem);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Inicia el sistema";
            // 
            // DirectoryConfigurationbarButtonItem
            // 
            this.DirectoryConfigurationbarButtonItem.Caption = "Configuración de Directorios";
            this.DirectoryConfigurationbarButtonItem.Id = 63;
            this.DirectoryConfigurationbarButtonItem.Name = "DirectoryConfigurationbarButtonItem";
            toolTipTitleItem17.Text = "Configuración de Directorios";
            toolTipItem33.Text = "Permite configurar las rutas en la que se encontrará los archivos a procesar.";
            toolTipItem34.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem34.Appearance.Options.UseFont = true;
            toolTipItem34.Text = "Contoso Software";
            superToolTip17.Items.Add(toolTipTitleItem17);
            superToolTip17.Items.Add(toolTipItem33);
            superToolTip17.Items.Add(toolTipSeparatorItem17);
            superToolTip17.Items.Add(toolTipItem34);
            this.DirectoryConfigurationbarButtonItem.SuperTip = superToolTip17;
            this.DirectoryConfigurationbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DirectoryConfigurationbarButtonItem_ItemClick);
            // 
            // AutomaticSAPAndB2BConfigurationbarButtonItem
            // 
            this.AutomaticSAPAndB2BConfigurationbarButtonItem.Caption = "Configuración Automática SAP/B2B";
            this.AutomaticSAPAndB2BConfigurationbarButtonItem.Id = 64;
            this.AutomaticSAPAndB2BConfigurationbarButtonItem.Name = "AutomaticSAPAndB2BConfigurationbarButtonItem";
            toolTipTitleItem18.Text = "Configuración Automática SAP/B2B";
            toolTipItem35.Text = "Permite configurar los días y horas en la que se ejecutará el proceso automático.";
            toolTipItem36.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem36.Appearance.Options.UseFont = true;
            toolTipItem36.Text = "Contoso Software";
            superToolTip18.Items.Add(toolTipTitleItem18);
            superToolTip18.Items.Add(toolTipItem35);
            superToolTip18.Items.Add(toolTipSeparatorItem18);
            superToolTip18.Items.Add(toolTipItem36);
            this.AutomaticSAPAndB2BConfigurationbarButtonItem.SuperTip = superToolTip18;
            this.AutomaticSAPAndB2BConfigurationbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AutomaticSAPAndB2BConfigurationbarButtonItem_ItemClick);
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Catálogos";
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.Text = "Productos";
            // 
            // ribbonPageGroup6
            // 
            this.ribbonPageGroup6.Name = "ribbonPageGroup6";
            this.ribbonPageGroup6.Text = "Restricciones";
            // 
            // ribbonPage4
            // 
            this.ribbonPage4.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup7});
            this.ribbonPage4.Name = "ribbonPage4";
            this.ribbonPage4.Text = "D. Procesos";
            // 
            // ribbonPageGroup7
            // 
            this.ribbonPageGroup7.ItemLinks.Add(this.VerifyTablesbarButtonItem);
            this.ribbonPageGroup7.Name = "ribbonPageGroup7";
            this.ribbonPageGroup7.Text = "CHK";
            // 
            // VerifyTablesbarButtonItem
            // 
            this.VerifyTablesbarButtonItem.Caption = "Verificación de tablas";
            this.VerifyTablesbarButtonItem.Id = 57;
            this.VerifyTablesbarButtonItem.Name = "VerifyTablesbarButtonItem";
            toolTipTitleItem19.Text = "Verificación de tablas";
            toolTipItem37.Text = "Verifica y actualiza las tablas utilizadas por el sistema de desarrollos especiales.";
            toolTipItem38.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            toolTipItem38.Appearance.Options.UseFont = true;
            toolTipItem38.Text = "Contoso Software";
            superToolTip19.Items.Add(toolTipTitleItem19);
            superToolTip19.Items.Add(toolTipItem37);
            superToolTip19.Items.Add(toolTipSeparatorItem19);
            superToolTip19.Items.Add(toolTipItem38);
            this.VerifyTablesbarButtonItem.SuperTip = superToolTip19;
            this.VerifyTablesbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.VerifyTablesbarButtonItem_ItemClick);
            // 
            // popupMenu1
            // 
            this.popupMenu1.ItemLinks.Add(this.barSubItem1);
            this.popupMenu1.ItemLinks.Add(this.barSubItem2);
            this.popupMenu1.ItemLinks.Add(this.barSubItem3);
            this.popupMenu1.ItemLinks.Add(this.barSubItem4);
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.Ribbon = this.RibbonControl;
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Configuración";
            this.barSubItem1.Id = 49;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem5),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem6)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barSubItem5
            // 
            this.barSubItem5.Caption = "Configuración Básica";
            this.barSubItem5.Id = 53;
            this.barSubItem5.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.ConfDirbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ConfAutoSAPB2BbarButtonItem)});
            this.barSubItem5.Name = "barSubItem5";
            // 
            // ConfDirbarButtonItem
            // 
            this.ConfDirbarButtonItem.Caption = "Configuración de Directorios [IPAC]";
            this.ConfDirbarButtonItem.Id = 92;
            this.ConfDirbarButtonItem.Name = "ConfDirbarButtonItem";
            this.ConfDirbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ConfDirbarButtonItem_ItemClick);
            // 
            // ConfAutoSAPB2BbarButtonItem
            // 
            this.ConfAutoSAPB2BbarButtonItem.Caption = "Configuración Automática de SAP/B2B [IPAG]";
            this.ConfAutoSAPB2BbarButtonItem.Id = 93;
            this.ConfAutoSAPB2BbarButtonItem.Name = "ConfAutoSAPB2BbarButtonItem";
            this.ConfAutoSAPB2BbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ConfAutoSAPB2BbarButtonItem_ItemClick);
            // 
            // barSubItem6
            // 
            this.barSubItem6.Caption = "Configuración Avanzada";
            this.barSubItem6.Id = 54;
            this.barSubItem6.Name = "barSubItem6";
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "Operación";
            this.barSubItem2.Id = 50;
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem7)});
            this.barSubItem2.Name = "barSubItem2";
            // 
            // barSubItem7
            // 
            this.barSubItem7.Caption = "Diaria";
            this.barSubItem7.Id = 55;
            this.barSubItem7.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.ImpSAPbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ImpB2BbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ImpProvContbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.PlantiCorrebarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.BanCorrebarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.BitRegbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.EliRegSAPbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.PagExCompPagbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ModRegIntSAPbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ExProvValErrorbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ExProvbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.CaSchbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.ExNCIntSAPbarButtonItem)});
            this.barSubItem7.Name = "barSubItem7";
            // 
            // ImpSAPbarButtonItem
            // 
            this.ImpSAPbarButtonItem.Caption = "Importación SAP [IPAB]";
            this.ImpSAPbarButtonItem.Id = 76;
            this.ImpSAPbarButtonItem.Name = "ImpSAPbarButtonItem";
            this.ImpSAPbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ImpSAPbarButtonItem_ItemClick);
            // 
            // ImpB2BbarButtonItem
            // 
            this.ImpB2BbarButtonItem.Caption = "Importación B2B [IPAF]";
            this.ImpB2BbarButtonItem.Id = 77;
            this.ImpB2BbarButtonItem.Name = "ImpB2BbarButtonItem";
            this.ImpB2BbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ImpB2BbarButtonItem_ItemClick);
            // 
            // ImpProvContbarButtonItem
            // 
            this.ImpProvContbarButtonItem.Caption = "Importar Proveedores/Contactos [IPAI]";
            this.ImpProvContbarButtonItem.Id = 78;
            this.ImpProvContbarButtonItem.Name = "ImpProvContbarButtonItem";
            this.ImpProvContbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ImpProvContbarButtonItem_ItemClick);
            // 
            // PlantiCorrebarButtonItem
            // 
            this.PlantiCorrebarButtonItem.Caption = "Plantillas de Correos [IPAJ]";
            this.PlantiCorrebarButtonItem.Id = 79;
            this.PlantiCorrebarButtonItem.Name = "PlantiCorrebarButtonItem";
            this.PlantiCorrebarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PlantiCorrebarButtonItem_ItemClick);
            // 
            // BanCorrebarButtonItem
            // 
            this.BanCorrebarButtonItem.Caption = "Bandeja de Correos [IPAK]";
            this.BanCorrebarButtonItem.Id = 80;
            this.BanCorrebarButtonItem.Name = "BanCorrebarButtonItem";
            this.BanCorrebarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BanCorrebarButtonItem_ItemClick);
            // 
            // BitRegbarButtonItem
            // 
            this.BitRegbarButtonItem.Caption = "Bitácora de Registros [IPAL]";
            this.BitRegbarButtonItem.Id = 81;
            this.BitRegbarButtonItem.Name = "BitRegbarButtonItem";
            this.BitRegbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BitRegbarButtonItem_ItemClick);
            // 
            // EliRegSAPbarButtonItem
            // 
            this.EliRegSAPbarButtonItem.Caption = "Eliminar Registros de SAP [IPAM]";
            this.EliRegSAPbarButtonItem.Id = 82;
            this.EliRegSAPbarButtonItem.Name = "EliRegSAPbarButtonItem";
            this.EliRegSAPbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.EliRegSAPbarButtonItem_ItemClick);
            // 
            // PagExCompPagbarButtonItem
            // 
            this.PagExCompPagbarButtonItem.Caption = "Pagos Excluidos del Complemento de Pagos [IPAN]";
            this.PagExCompPagbarButtonItem.Id = 83;
            this.PagExCompPagbarButtonItem.Name = "PagExCompPagbarButtonItem";
            this.PagExCompPagbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PagExCompPagbarButtonItem_ItemClick);
            // 
            // ModRegIntSAPbarButtonItem
            // 
            this.ModRegIntSAPbarButtonItem.Caption = "Modificar Registros de Interfase SAP [IPAO]";
            this.ModRegIntSAPbarButtonItem.Id = 84;
            this.ModRegIntSAPbarButtonItem.Name = "ModRegIntSAPbarButtonItem";
            this.ModRegIntSAPbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ModRegIntSAPbarButtonItem_ItemClick);
            // 
            // ExProvValErrorbarButtonItem
            // 
            this.ExProvValErrorbarButtonItem.Caption = "Excluir Proveedor de Validación de Errores [IPAP]";
            this.ExProvValErrorbarButtonItem.Id = 85;
            this.ExProvValErrorbarButtonItem.Name = "ExProvValErrorbarButtonItem";
            this.ExProvValErrorbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExProvValErrorbarButtonItem_ItemClick);
            // 
            // ExProvbarButtonItem
            // 
            this.ExProvbarButtonItem.Caption = "Exclusión de Proveedores [IPAQ]";
            this.ExProvbarButtonItem.Id = 86;
            this.ExProvbarButtonItem.Name = "ExProvbarButtonItem";
            this.ExProvbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExProvbarButtonItem_ItemClick);
            // 
            // CaSchbarButtonItem
            // 
            this.CaSchbarButtonItem.Caption = "Cambiar Schema a dbo [IPAR]";
            this.CaSchbarButtonItem.Id = 87;
            this.CaSchbarButtonItem.Name = "CaSchbarButtonItem";
            this.CaSchbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CaSchbarButtonItem_ItemClick);
            // 
            // ExNCIntSAPbarButtonItem
            // 
            this.ExNCIntSAPbarButtonItem.Caption = "Excluir NC de interfase SAP [IPAS]";
            this.ExNCIntSAPbarButtonItem.Id = 88;
            this.ExNCIntSAPbarButtonItem.Name = "ExNCIntSAPbarButtonItem";
            this.ExNCIntSAPbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExNCIntSAPbarButtonItem_ItemClick);
            // 
            // barSubItem3
            // 
            this.barSubItem3.Caption = "Reportes";
            this.barSubItem3.Id = 51;
            this.barSubItem3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.RepBuzTribarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.RepComPagbarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.RepbarButtonItem)});
            this.barSubItem3.Name = "barSubItem3";
            // 
            // RepBuzTribarButtonItem
            // 
            this.RepBuzTribarButtonItem.Caption = "Reporte Buzón Tributario [IPAD]";
            this.RepBuzTribarButtonItem.Id = 89;
            this.RepBuzTribarButtonItem.Name = "RepBuzTribarButtonItem";
            this.RepBuzTribarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RepBuzTribarButtonItem_ItemClick);
            // 
            // RepComPagbarButtonItem
            // 
            this.RepComPagbarButtonItem.Caption = "Reporte Complementos de Pago [IPAH]";
            this.RepComPagbarButtonItem.Id = 90;
            this.RepComPagbarButtonItem.Name = "RepComPagbarButtonItem";
            this.RepComPagbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RepComPagbarButtonItem_ItemClick);
            // 
            // RepbarButtonItem
            // 
            this.RepbarButtonItem.Caption = "Reportes [IPAE]";
            this.RepbarButtonItem.Id = 91;
            this.RepbarButtonItem.Name = "RepbarButtonItem";
            this.RepbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RepbarButtonItem_ItemClick);
            // 
            // barSubItem4
            // 
            this.barSubItem4.Caption = "Procesos";
            this.barSubItem4.Id = 52;
            this.barSubItem4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.CHKbarButtonItem)});
            this.barSubItem4.Name = "barSubItem4";
            // 
            // CHKbarButtonItem
            // 
            this.CHKbarButtonItem.Caption = "Verificación de tablas [IPAA]";
            this.CHKbarButtonItem.Id = 56;
            this.CHKbarButtonItem.Name = "CHKbarButtonItem";
            this.CHKbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CHKbarButtonItem_ItemClick);
            // 
            // SpecialDevelopmentsForm
            // 
            this.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("xIPM100010.Appearance.Image")));
            this.Appearance.Options.UseImage = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(819, 462);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("xIPM100010.IconOptions.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SpecialDevelopmentsForm";
            this.Text = "Desarrollos Especiales";
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallImageStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainApplicationMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage4;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup7;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem5;
        private DevExpress.XtraBars.BarSubItem barSubItem6;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarSubItem barSubItem7;
        private DevExpress.XtraBars.BarSubItem barSubItem3;
        private DevExpress.XtraBars.BarSubItem barSubItem4;
        private DevExpress.XtraBars.BarButtonItem CHKbarButtonItem;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem VerifyTablesbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ImportSAPbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ImportB2BbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ImportSupplierOrContactbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem FilterForTaxMailboxbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem PaymentComplementsReportbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem DirectoryConfigurationbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem AutomaticSAPAndB2BConfigurationbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ReportsbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem MailTemplatesbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem MailBoxbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem BinnaclebarButtonItem;
        private DevExpress.XtraBars.BarButtonItem DeleteSAPRecordsbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem PaymentsExcludedFromPaymentsComplementbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ModifySAPInterfaseRecordsbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ExcludeErrorValidationSupplierbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem SupplierExclusionbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ChangeSchemabarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ExcludeCreditNoteFromSAPInterfasebarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ImpSAPbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ImpB2BbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ImpProvContbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem PlantiCorrebarButtonItem;
        private DevExpress.XtraBars.BarButtonItem BanCorrebarButtonItem;
        private DevExpress.XtraBars.BarButtonItem BitRegbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem EliRegSAPbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem PagExCompPagbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ModRegIntSAPbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ExProvValErrorbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ExProvbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem CaSchbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ExNCIntSAPbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem RepBuzTribarButtonItem;
        private DevExpress.XtraBars.BarButtonItem RepComPagbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem RepbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ConfDirbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ConfAutoSAPB2BbarButtonItem;
    }
}
