/*
 * Implements the form's interfaces explicitly, so these members are reached only through an
 * interface reference and each forwards to the form's own state. Hide, Close and Location pass
 * straight to the form, while the data-view members keep the owner and tool manager in the form's
 * fields. Update does nothing until an owner is set.
 */
using System.Drawing;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using RestSharp;
using Newtonsoft.Json;
using Cosmos.Contracts.Api;

namespace Galmevo.SPCommon.Forms
{
    public partial class frmAnalyticsView : XtraForm, IFloatingWindow, IDataView, INotifyObserver, IFormTranslationCheck, IScalePrint
    {
        /// <summary>
        /// Static, so one value is shared by every instance of the form.
        /// </summary>
        public static string _UniqueID = "EXCEPTION_WINDOW";

        #region IFormTranslationCheck Members
        void IFormTranslationCheck.Hide()
        {
            this.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            this.Close();
        }

        System.Drawing.Point IFormTranslationCheck.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }
        #endregion

        #region IDataView Members
        // The public DataOwner is the blast; through the interface any other owner is stored as null.
        IEntityOwner IDataView.DataOwner
        {
            get { return _DataOwner; }
            set { _DataOwner = value as SPBlast; }
        }

        ToolManager IDataView.ToolManager
        {
            get { return _ToolManager; }
            set { _ToolManager = value; }
        }

        // A data change recomputes the exceptions of the shown type and redraws the view.
        void IDataView.Update(IInvalidationSet mask)
        {
            // Without an owner both steps are skipped, including the control update.
            if (_DataOwner == null)
                return;
            SetHoleExceptions();
            glControl.Update(mask);
        }

        void IDataView.RefreshView()
        {
            // Unlike Update, this forwards to the control without recomputing exceptions.
            glControl.RefreshView();
        }
        #endregion
    }
}
