using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// The window manager panel of the main window: lists the floating windows that are open; a
    /// double click shows a hidden window again or hides a shown one.
    /// </summary>
    public class ucFloatingWindowManager : XtraUserControl
    {
        private readonly ListBox _List = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public ucFloatingWindowManager()
        {
            Controls.Add(_List);
            _List.DoubleClick += List_DoubleClick;
        }

        /// <summary>Fills the list again from the floating windows now open.</summary>
        public void DataUpdated()
        {
            _List.BeginUpdate();
            _List.Items.Clear();
            foreach (IFloatingWindow win in FloatingWindowManager.Windows)
                _List.Items.Add(new Entry(win));
            _List.EndUpdate();
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            if ((_List.SelectedItem as Entry)?.Window is Form form)
                FloatingWindowManager.ShowWindow(form);
        }

        private class Entry
        {
            public Entry(IFloatingWindow window) { Window = window; }
            public IFloatingWindow Window { get; }
            public override string ToString() => string.IsNullOrEmpty(Window.SubCaption) ? Window.Caption : Window.Caption + " - " + Window.SubCaption;
        }
    }
}
