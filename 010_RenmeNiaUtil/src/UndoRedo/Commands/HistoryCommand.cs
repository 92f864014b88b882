using System.Collections.Generic;

namespace RenmeNia.Util.UndoRedo.Commands
{
    /// <summary>
    /// An undoable change of a value of an object; the object is found by its id in the registry of the history.
    /// </summary>
    public abstract class HistoryCommand
    {
        public CommandHistory History { get; set; }

        public object ObjectId { get; set; }

        public bool Undo()
        {
            return UndoNow();
        }

        public bool Redo()
        {
            return RedoNow();
        }

        protected abstract bool UndoNow();

        protected abstract bool RedoNow();
    }

    /// <summary>
    /// The history the commands belong to, with the objects they change.
    /// </summary>
    public class CommandHistory
    {
        public ObjectRegistry Registry { get; } = new ObjectRegistry();
    }

    /// <summary>
    /// Objects by id
    /// </summary>
    public class ObjectRegistry
    {
        private readonly Dictionary<object, object> _objects = new Dictionary<object, object>();

        public void Register(object id, object obj)
        {
            _objects[id] = obj;
        }

        public object GetObject(object id)
        {
            return id != null && _objects.TryGetValue(id, out var obj) ? obj : null;
        }
    }
}
