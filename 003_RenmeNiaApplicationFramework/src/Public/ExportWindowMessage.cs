/*
 * Window message of type Export that carries an identifier, a list of file names and arbitrary
 * data, all fixed at creation. Files holds the caller's list object itself, so later changes to
 * that list show through the message.
 */
using System.Collections.Generic;

namespace RenmeNia.ApplicationFramework.Public
{
    public class ExportWindowMessage : WindowMessage
    {
        public string Identifier { get; }
        public List<string> Files { get; }
        public object Data { get; }

        protected ExportWindowMessage(WindowMessageType type, string id, List<string> files, object data)
            : base(type, false)
        {
            Identifier = id;
            Files = files;
            Data = data;
        }

        public static ExportWindowMessage CreateExportMessage(string id, List<string> files, object data)
        {
            return new ExportWindowMessage(WindowMessageType.Export, id, files, data);
        }
    }
}
