using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Laser survey wizard: a laser reader for the blast; picking a survey station sets up the
    /// instrument on that station, so the next readings are taken from it.
    /// </summary>
    public class SPLaserWizardTool : EVBaseSelectTool
    {
        private SPLaserReader _Reader;

        public SPLaserWizardTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stLaserWizardTool;
            _ToolHint = StrResources.stLaserWizardToolHint;
            _AllowMultipleSelect = false;
        }

        public override void OnClick()
        {
            var blast = _Manager?.EntityOwner as SPBlast;
            _Reader = blast == null ? null : new SPLaserReader(blast);
        }

        public override void ClearProject()
        {
            _Reader = null;
        }

        public override void OnSingleObjectSelect(BaseEntity entity)
        {
            base.OnSingleObjectSelect(entity);
            if (_Reader != null && entity is SPSurveyStationClass station)
                _Reader.SetSurvey(station, true);
        }
    }
}
