/*
 * Runs asynchronous work to completion on the calling thread. Reading Wait creates an AsyncBridge,
 * which installs a MessagePumpContext as the thread's current context. Each Run counts one task
 * and posts its start to that context. Dispose then pumps the queued callbacks until the count
 * returns to zero, and afterwards restores the previous context. An exception caught from a run
 * stops the pump and is rethrown from Dispose, wrapped in an AggregateException. FireAndForget
 * instead runs a delegate on the thread pool and never waits for it.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace AsyncBridge
{
    public static class AsyncHelper
    {
        /// <summary>
        /// Each read builds a new bridge and replaces the thread's current context, so it is read
        /// once per block, typically as `using (var b = AsyncHelper.Wait) { b.Run(task); }`.
        /// </summary>
        public static AsyncBridge Wait => new AsyncBridge();
        
        public static void FireAndForget(Func<Task> task, Action<Exception> handle = null)
        {
            // The Task returned by Task.Run is discarded. Exceptions from task(), including ones
            // thrown before its first await, reach only handle, and are dropped when handle is
            // null.
            Task.Run(async () =>
            {
                try
                {
                    await task();
                }
                catch (Exception ex)
                {
                    handle?.Invoke(ex);
                }
            });
        }

        public static void FireAndForget(Action task, Action<Exception> handle = null)
        {
            Task.Run(() =>
            {
                try
                {
                    task();
                }
                catch (Exception ex)
                {
                    handle?.Invoke(ex);
                }
            });
        }

        /// <summary>
        /// Queues posted callbacks in FIFO order and runs them on the thread that calls
        /// RunMessageLoop. While the queue is empty it pushes a WPF dispatcher frame.
        /// </summary>
        private sealed class MessagePumpContext : SynchronizationContext
        {
            private bool _done;
            /// <summary>
            /// A context built over another MessagePumpContext shares that context's queue. Nested
            /// bridges therefore feed one queue, and each callback runs in whichever loop dequeues
            /// it first.
            /// </summary>
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _tasks;
            private readonly SynchronizationContext _innerContext;
            /// <summary>
            /// Holds the frame pushed while the queue is idle. It is null at other times.
            /// </summary>
            private DispatcherFrame _frame;
            private Exception _exception;

            public MessagePumpContext(SynchronizationContext innerContext)
            {
                _innerContext = innerContext;
                if (innerContext is MessagePumpContext csc)
                {
                    _tasks = csc._tasks;
                }
                else
                {
                    _tasks = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();
                }
            }

            public Exception GetException()
            {
                return _exception;
            }

            public void SetException(Exception ex)
            {
                _exception = ex;
            }

            /// <summary>
            /// Only asynchronous posting is supported. A synchronous Send through this context
            /// throws.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state)
            {
                throw new NotSupportedException();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _tasks.Enqueue(Tuple.Create(d, state));
                // Exchange hands the waiting frame to exactly one poster. Setting Continue to
                // false makes Dispatcher.PushFrame return, so the loop goes back to the queue.
                var frame = Interlocked.Exchange(ref _frame, null);
                if (!(frame is null))
                {
                    frame.Continue = false;
                }
            }

            public void SignalCompletion()
            {
                // The done flag is set by a queued item rather than directly. Callbacks posted
                // earlier still run first, and anything posted after it is left in the queue when
                // the loop stops.
                Post(_ =>
                {
                    _done = true;
                }, null);
            }

            public void RunMessageLoop()
            {
                // With nothing ever posted, no completion item would arrive, and the loop would
                // wait in a dispatcher frame forever.
                if (_tasks.Count == 0)
                    return;

                while (!_done)
                {
                    _tasks.TryDequeue(out var tuple);
                    if (tuple is null)
                    {
                        // When the queue is empty, dispatcher messages are processed until the
                        // next Post ends this frame. The frame is set before the queue is looked at
                        // again, so a Post made after the empty dequeue either ends it or is seen.
                        var frame = new DispatcherFrame();
                        Interlocked.Exchange(ref _frame, frame);
                        if (_tasks.IsEmpty)
                            Dispatcher.PushFrame(frame);
                    }
                    else
                    {
                        // Runs on this thread with this context current, so awaits inside the
                        // callback post their continuations back into this queue.
                        tuple.Item1(tuple.Item2);

                        // The first stored exception ends the loop at once. Queued callbacks after
                        // it are not run, and the task count is left as it is.
                        if (GetException() is object)
                            throw new AggregateException("Error has occurred in asynchronous operation.", GetException());
                    }
                }
            }

            /// <summary>
            /// Returns the same instance, so every captured copy posts into the one queue this loop
            /// drains.
            /// </summary>
            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        public class AsyncBridge : IDisposable
        {
            private readonly MessagePumpContext _context;
            private readonly SynchronizationContext _existingContext;
            /// <summary>
            /// Counts Run calls whose task and callback have not finished. Decrement posts
            /// completion when it reaches zero.
            /// </summary>
            private int _runningTasks;

            internal AsyncBridge()
            {
                // The previous context is captured before the pump is installed, so Dispose can
                // put it back.
                _existingContext = SynchronizationContext.Current;
                _context = new MessagePumpContext(_existingContext);
                SynchronizationContext.SetSynchronizationContext(_context);
            }

            // Explicitly not async Task to prevent to usage of async lambdas
            public void Run(Task task, Action<Task> callback = null)
            {
                // The async void body awaits the task inside a posted callback, so its
                // continuation returns to the pump. Exceptions from the task or from callback are
                // stored for the loop. Decrement runs in finally, so a failed run still lowers the
                // count.
                void Execute(object p)
                {
                    async void ExecuteInternal()
                    {
                        try
                        {
                            await task;

                            callback?.Invoke(task);
                        }
                        catch (Exception ex)
                        {
                            _context.SetException(ex);
                        }
                        finally
                        {
                            Decrement();
                        }
                    };

                    ExecuteInternal();
                }

                // Counted when Run is called, so the loop cannot end before every posted start has
                // run. Posted so the task is awaited inside the message loop with this context
                // current.
                Increment();
                _context.Post(Execute, null);
            }

            public void Run<T>(Task<T> task, Action<Task<T>> callback = null)
            {
                if (callback != null)
                {
                    // The Task handed back is the same object passed in, so the cast to Task<T>
                    // holds.
                    Run((Task) task, t =>
                    {
                        callback.Invoke((Task<T>) t);
                    });
                }
                else
                {
                    // Casting null to Action<Task> selects the non-generic Run explicitly.
                    Run((Task) task, (Action<Task>) null);
                }
            }

            public void Run<T>(Task<T> task, Action<T> callback)
            {
                Run(task, t =>
                {
                    // The await in Run has already completed the task, so Result does not block
                    // here. A faulted task throws at that await, so this callback is never
                    // reached.
                    callback(t.Result);
                });
            }

            private void Increment()
            {
                Interlocked.Increment(ref _runningTasks);
            }

            private void Decrement()
            {
                Interlocked.Decrement(ref _runningTasks);
                // Starts only execute inside Dispose's loop, so every Run called before Dispose is
                // counted before any decrement. For example, two Runs take the count to 2, then 1,
                // then 0, and only the last one posts completion.
                if (_runningTasks == 0)
                {
                    _context.SignalCompletion();
                }
            }

            public void Dispose()
            {
                try
                {
                    _context.RunMessageLoop();
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Runs even when the loop throws, so the thread never keeps the pump context.
                    SynchronizationContext.SetSynchronizationContext(_existingContext);
                }
            }
        }
    }
}
