/*
 * A drop-down list of the layer manager's layers, plus an optional "(new layer)" entry, that holds
 * the chosen layer in _Layer. Every property setter rebuilds the list through FillList. FillList
 * reselects _Layer by reference unless Mixed is set. _Filling keeps that rebuild from being read
 * as a user pick. Picking the new entry asks the manager for a new layer and rebuilds the list, so
 * the new layer shows selected.
 */
using System;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// Picks a layer of a layer manager from a list. Mixed shows no layer (the selection holds
    /// several) until one is picked; AllowNew adds an entry that makes a new layer.
    /// </summary>
    public class ucLayerEdit : UserControl
    {
        private readonly ComboBox _Combo = new ComboBox();
        private BaseLayerManager _LayerManager;
        private ILayer _Layer;
        private bool _Mixed;
        private bool _AllowNew;
        /// <summary>
        /// Set while FillList runs, because clearing the items and setting SelectedIndex both raise
        /// SelectedIndexChanged, and those calls must not change _Layer.
        /// </summary>
        private bool _Filling;

        public ucLayerEdit()
        {
            _Combo.Dock = DockStyle.Fill;
            _Combo.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo.SelectedIndexChanged += Combo_SelectedIndexChanged;
            Controls.Add(_Combo);
            // Sizes the control to one combo row; the combo is docked to fill it.
            Height = _Combo.Height;
        }

        public BaseLayerManager LayerManager
        {
            get { return _LayerManager; }
            set { _LayerManager = value; FillList(); }
        }

        public ILayer Layer
        {
            get { return _Layer; }
            // Setting a layer always ends the mixed state, so the new layer is shown selected.
            set { _Layer = value; _Mixed = false; FillList(); }
        }

        /// <summary>The ID of the layer picked, -1 for none.</summary>
        public int LayerID
        {
            get { return _Layer != null ? _Layer.ID : -1; }
            // Negative IDs give no layer, and with no manager set the result is null as well.
            set { Layer = value < 0 ? null : _LayerManager?.LayerByID(value); }
        }

        public bool Mixed
        {
            get { return _Mixed; }
            set { _Mixed = value; FillList(); }
        }

        public bool AllowNew
        {
            get { return _AllowNew; }
            set { _AllowNew = value; FillList(); }
        }

        private void FillList()
        {
            _Filling = true;
            try
            {
                _Combo.Items.Clear();
                if (_LayerManager != null)
                    foreach (ILayer layer in _LayerManager.EnumerateLayers())
                        _Combo.Items.Add(new LayerItem(layer));
                if (_AllowNew)
                    _Combo.Items.Add(new LayerItem(null));
                // Starts with nothing selected, so Mixed, a null layer or a layer not found in the
                // list all leave the box blank.
                _Combo.SelectedIndex = -1;
                if (!_Mixed && _Layer != null)
                    for (int i = 0; i < _Combo.Items.Count; i++)
                        if (((LayerItem)_Combo.Items[i]).Layer == _Layer)
                            _Combo.SelectedIndex = i;
            }
            finally
            {
                _Filling = false;
            }
        }

        private void Combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Filling || !(_Combo.SelectedItem is LayerItem item)) return;
            // A null Layer marks the "(new layer)" entry. With no manager, _Layer becomes null and
            // the rebuilt list shows nothing selected.
            if (item.Layer == null)
            {
                _Layer = _LayerManager?.CreateNewLayer();
                _Mixed = false;
                FillList();
                return;
            }
            _Layer = item.Layer;
            _Mixed = false;
        }

        private class LayerItem
        {
            public readonly ILayer Layer;

            public LayerItem(ILayer layer)
            {
                Layer = layer;
            }

            public override string ToString()
            {
                return Layer != null ? Layer.Name : "(new layer)";
            }
        }
    }
}
