/*
 * Base class whose virtual AssignData and IsSame do nothing by default; IsSame always returns
 * false.
 */
namespace Galmevo.CommonDesign.Classes
{
    public class BaseGammaLog
    {
        public BaseGammaLog()
        {
        }

        public virtual void AssignData(object anObj)
        {
        }

        public virtual bool IsSame(BaseGammaLog other)
        {
            return false;
        }
    }
}
