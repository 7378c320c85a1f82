// Stand-in for the CAD application services (Autodesk.AutoCAD.ApplicationServices and .Core): the
// open document with its drawing and editor, the document manager, and modal windows.
using System;
using System.IO;
using System.Threading;
using System.Windows;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        internal Document(Database database, TextReader input, TextWriter output)
        {
            Database = database;
            Editor = new Editor(this, input, output);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public TransactionManager TransactionManager => Database.TransactionManager;

        /// <summary>
        /// Commands here run one at a time, so the lock guards against nothing.
        /// </summary>
        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }

        /// <summary>
        /// Commands here run one at a time and to their end, so the text finds no command to
        /// cancel and nothing is run.
        /// </summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentCollectionEventArgs : EventArgs
    {
        internal DocumentCollectionEventArgs(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; private set; }

        public event DocumentCollectionEventHandler DocumentBecameCurrent;

        /// <summary>
        /// Opens the drawing file, or starts a new drawing when there is no such file, and makes it
        /// the current document. Its editor reads the answers to prompts from input and writes
        /// prompts and messages to output. An error that escapes a handler of the change of
        /// document is written there too, and the other handlers still hear of it. The CAD program
        /// raises the event from its own loop, so the handlers run outside the caller's
        /// synchronization context.
        /// </summary>
        public Document Open(string fileName, TextReader input, TextWriter output)
        {
            MdiActiveDocument = new Document(File.Exists(fileName) ? Database.Open(fileName) : new Database(), input, output);
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                foreach (var handler in DocumentBecameCurrent?.GetInvocationList() ?? Array.Empty<Delegate>())
                {
                    try
                    {
                        ((DocumentCollectionEventHandler)handler)(this, new DocumentCollectionEventArgs(MdiActiveDocument));
                    }
                    catch (System.Exception e)
                    {
                        output.WriteLine("; error: " + e.GetType().FullName + ": " + e.Message);
                    }
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }

            return MdiActiveDocument;
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static bool? ShowModalWindow(Window owner, Window formToShow)
        {
            formToShow.Owner = owner;
            return formToShow.ShowDialog();
        }

        /// <summary>
        /// There is no screen for a dialog, so the message goes where the prompts go.
        /// </summary>
        public static void ShowAlertDialog(string message)
        {
            DocumentManager.MdiActiveDocument?.Editor.WriteMessage("\n" + message + "\n");
        }
    }
}
