using System;
using System.Threading.Tasks;
using Autodesk.AutoCAD.EditorInput;
using Solar.Core.Progress;

namespace Solar.Core
{
    /// <summary>
    /// Runs a command's asynchronous work to its end before the command goes on.
    /// </summary>
    public class CommandRunner
    {
        private readonly Func<IProgress, Task> _command;

        public CommandRunner(Func<Task> command)
            : this(progress => command())
        {
        }

        public CommandRunner(Func<IProgress, Task> command)
        {
            _command = command;
        }

        public void Execute()
        {
            Execute(false);
        }

        /// <summary>
        /// The work runs on the command's own thread, as the drawing requires. With showProgress
        /// its progress is written to the command line.
        /// </summary>
        public void Execute(bool showProgress)
        {
            var progress = new CommandLineProgress(showProgress ? AcadUtility.ActiveDocument?.Editor : null);
            _command(progress).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Writes the message and the percentage done each time another tenth is reached.
        /// </summary>
        private class CommandLineProgress : IProgress
        {
            private readonly Editor _editor;
            private float _value;
            private int _tenthsShown = -1;

            public CommandLineProgress(Editor editor)
            {
                _editor = editor;
            }

            public string Message { get; set; }

            public float Value
            {
                get { return _value; }
                set
                {
                    _value = value;
                    var tenths = Maximum > Minimum ? (int)((_value - Minimum) / (Maximum - Minimum) * 10) : 0;
                    if (_editor != null && tenths != _tenthsShown)
                    {
                        _tenthsShown = tenths;
                        _editor.WriteMessage("\n" + Message + " " + tenths * 10 + "%");
                    }
                }
            }

            public float Maximum { get; set; } = 100;

            public float Minimum { get; set; }

            public float Step { get; set; } = 1;

            public object SyncRoot { get; } = new object();

            public void AddValue(float val)
            {
                lock (SyncRoot)
                {
                    Value += val;
                }
            }

            public void MakeStep()
            {
                AddValue(Step);
            }

            /// <summary>
            /// The command line needs no time to redraw.
            /// </summary>
            public Task YieldToUIIfNecessary()
            {
                return Task.CompletedTask;
            }
        }
    }
}
