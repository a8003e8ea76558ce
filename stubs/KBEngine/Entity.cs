// Stand-in for the KBEngine client plugin's entity base class (KBEngine.Entity): the game's own
// client entities derive from it; the plugin creates them by class name when the server says so,
// and baseCall sends a call of a server method.
namespace KBEngine
{
    public class Entity
    {
        public int id;

        public virtual void __init__()
        {
        }

        public void baseCall(string methodname, params object[] arguments)
        {
            KBEngineApp.app.Send(methodname, arguments);
        }
    }
}
