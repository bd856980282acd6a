/*
 * Interface pairing a status-text update with a parameterless Continue query, both returning bool.
 */
namespace Galmevo.SPCommon.Classes
{   

    public interface IOptimizerUserInterface
    {
        bool UpdateStatus(string status);
        bool Continue();
    }

}
