/*
 * Declares sending of any command type that derives from Command.
 */
namespace Cosmos.Services.Cqrs
{
    public interface ICommandSender
    {
        void Send<T>(T command) where T : Command;
    }
}
