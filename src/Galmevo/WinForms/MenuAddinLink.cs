using System;
using DevExpress.XtraBars;

namespace Galmevo.WinForms
{
    /*! Class to link a menu item provided by an addin to the BarButtonItem that */
    /*! is displayed on the command bar. */
    public class MenuAddinLink
    {
        /// <summary>
        /// Either field may be null. The callbacks check _Item, while _BarItem is returned as it
        /// was passed in.
        /// </summary>
        private IMenuExtensionItem _Item;
        private BarButtonItem _BarItem;

        public BarButtonItem BarItem
        {
            get
            {
                return _BarItem;
            }
        }

        //! Constructor.
        public MenuAddinLink(IMenuExtensionItem item, BarButtonItem barItem)
        {
            _Item = item;
            _BarItem = barItem;
        }

        #region Callbacks From UI
        // this is the callback function that is called when the command bar button 
        // is pressed.  It just invokes _Item.Execute(). 
        public void OnClick(System.Object sender, ItemClickEventArgs e)
        {
            // The target form and data come from MenuAddinsManager's static members at click time,
            // not from the sender or the event arguments.
            if (_Item != null)
                _Item.Execute(MenuAddinsManager.MainForm, MenuAddinsManager.DataObject);
        }

        // this is the callback function that is called when a BarButtonItem is about 
        // to be displayed
        // return true if the button should be enabled.
        public bool CheckEnabled(object data)
        {
            // No item means the button is disabled. Otherwise the item decides from data.
            return _Item != null && _Item.CheckFeatures(data);
        }
        #endregion
    }
}
