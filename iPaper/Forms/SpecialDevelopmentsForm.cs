/*
 * Turns clicks on the form's ribbon buttons and application-menu items into option runs. Each
 * ItemClick handler passes a fixed four-letter code to ExecuteOption. ExecuteOption builds a
 * CLS_MenuOptions for that code with this form as parent and calls PerformOption. The ribbon
 * handlers and the popup-menu handlers come in pairs that send the same codes, so both paths open
 * the same option. The inherited bEnableEvents flag is shared by all handlers and lets only one
 * option run at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORVAVEX.MINETRA.WinForms;
using iPaper.Classes;

namespace iPaper.Forms
{
    public partial class SpecialDevelopmentsForm : MinetraMainMenuRibbonMDIForm
    {
        public SpecialDevelopmentsForm()
        {
            // Builds the four ribbon pages, the application popup menu and their items, and
            // attaches every ItemClick handler below; none of the handlers can fire until this has
            // run.
            InitializeComponent();
        }

        #region Interface

        /// <summary>
        /// Ribbon-page handlers: each sends the code shown in brackets in the caption of its twin
        /// menu item, e.g. Verificación de tablas [IPAA]. Changing a code here without changing its
        /// twin makes the ribbon and the menu open different options.
        /// </summary>
        private void VerifyTablesbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAA");
        }

        private void ImportSAPbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAB");
        }

        private void ImportB2BbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAF");
        }

        private void ImportSupplierOrContactbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAI");
        }

        private void FilterForTaxMailboxbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAD");
        }

        private void PaymentComplementsReportbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAH");
        }

        private void ReportsbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAE");
        }

        private void DirectoryConfigurationbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAC");
        }

        private void AutomaticSAPAndB2BConfigurationbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAG");
        }

        private void MailTemplatesbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAJ");
        }

        private void MailBoxbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAK");
        }

        private void BinnaclebarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAL");
        }

        private void DeleteSAPRecordsbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAM");
        }

        private void PaymentsExcludedFromPaymentsComplementbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAN");
        }

        private void ModifySAPInterfaseRecordsbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAO");
        }

        private void ExcludeErrorValidationSupplierbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAP");
        }

        private void SupplierExclusionbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAQ");
        }

        private void ChangeSchemabarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAR");
        }

        private void ExcludeCreditNoteFromSAPInterfasebarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAS");
        }
        #endregion

        #region Menu
        /// <summary>
        /// Application-menu handlers, reached through popupMenu1, which the designer sets as the
        /// ribbon's application-button drop-down. Each sends the same code as the matching ribbon
        /// handler above.
        /// </summary>
        private void CHKbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAA");
        }

        private void ImpSAPbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAB");
        }

        private void ImpB2BbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAF");
        }

        private void ImpProvContbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAI");
        }

        private void PlantiCorrebarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAJ");
        }

        private void BanCorrebarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAK");
        }

        private void BitRegbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAL");
        }

        private void EliRegSAPbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAM");
        }

        private void PagExCompPagbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAN");
        }

        private void ModRegIntSAPbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAO");
        }

        private void ExProvValErrorbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAP");
        }

        private void ExProvbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAQ");
        }

        private void CaSchbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAR");
        }

        private void ExNCIntSAPbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAS");
        }

        private void RepBuzTribarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAD");
        }

        private void RepComPagbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAH");
        }

        private void RepbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAE");
        }

        private void ConfDirbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAC");
        }

        private void ConfAutoSAPB2BbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ExecuteOption("IPAG");
        }
        #endregion

        /// <summary>
        /// Shared path for every handler: runs one option at a time, shows a wait cursor while it
        /// runs and reports any failure in a message box rather than letting it escape the click
        /// event.
        /// </summary>
        private void ExecuteOption(String Option)
        {
            // If another option is still running, the flag is false and the click is dropped; it
            // is not queued or retried.
            if (this.bEnableEvents)
            {
                // The flag is cleared before any work starts so that a click raised while
                // PerformOption runs takes the branch above and does nothing.
                this.bEnableEvents = false;
                this.Cursor = Cursors.WaitCursor;

                try
                {
                    // The option object gets its code from the constructor and its parent form
                    // from the next line; both are set before PerformOption is called.
                    CLS_MenuOptions LCLS_MenuOptions = new CLS_MenuOptions(Option);
                    LCLS_MenuOptions.ParentForm =  this;
                    LCLS_MenuOptions.PerformOption();
                }
                catch (Exception Msg)
                {
                    // Any exception from building or running the option ends here; only its
                    // Message is shown, under the title Información with an information icon, and
                    // the handler then returns normally.
                    MessageBox.Show(Msg.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    // These steps are in finally so that they run after success and after an error
                    // alike. Without this, a single failure would leave bEnableEvents false and
                    // block every later click, and it would leave the wait cursor showing.
                    this.SetProgramMessage("");
                    this.bEnableEvents = true;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Same flow as the one-argument overload, but it can also fill the option's ParameterList
        /// from a text of space-separated values.
        /// </summary>
        private void ExecuteOption(String Option,String Params)
        {
            if (this.bEnableEvents)
            {
                this.bEnableEvents = false;
                this.Cursor = Cursors.WaitCursor;

                try
                {
                    CLS_MenuOptions LCLS_MenuOptions = new CLS_MenuOptions(Option);
                    LCLS_MenuOptions.ParentForm =  this;

                    // When Params is null or empty, ParameterList is not set here and keeps
                    // whatever value CLS_MenuOptions gives it.
                    if (!string.IsNullOrEmpty(Params))
                    {
                        LCLS_MenuOptions.ParameterList = new List<string>();
                        // String.Split(' ') keeps empty entries. For example, "X Y" gives ["X",
                        // "Y"], while "X  Y" (two spaces) gives ["X", "", "Y"].
                        LCLS_MenuOptions.ParameterList.AddRange(Params.Split(' '));
                    }

                    LCLS_MenuOptions.PerformOption();
                }
                catch (Exception Msg)
                {
                    MessageBox.Show(Msg.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    this.SetProgramMessage("");
                    this.bEnableEvents = true;
                    this.Cursor = Cursors.Default;
                }
            }
        }
    }
}
