/*
 * Declares two view contracts, each told through ModelChanged when its model changes.
 */
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.RadiusEditor
{
    public interface RadiusEditorView
    {
        void ModelChanged();
    }

    public interface RadiusSegmentEditorView
    {
        void ModelChanged();
    }
}
