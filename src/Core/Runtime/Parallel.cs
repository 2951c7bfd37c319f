/*
 * Base class that gives subclasses a lock object and a way to run work on a new thread, optionally
 * first sleeping on that thread for a delay in milliseconds.
 */
using System.Threading;

namespace AldaVio.Core.Runtime {
    public abstract class Parallel {
        protected Parallel() {
            SyncRoot = new object();
        }

        protected void AsParallel(ThreadStart ts) {
            AsParallel(ts, 0);
        }

        protected void AsParallel(ThreadStart ts, int delay) {
            // A delay of zero or less runs the work directly; the thread is a foreground thread,
            // so pending work keeps the process alive.
            var t = new Thread(delay > 0 ? new ThreadStart(() => { Thread.Sleep(delay); ts(); }) : ts);
            t.Start();
        }

        protected void Sleep(int delay) {
            Thread.Sleep(delay);
        }

        protected object SyncRoot { get; private set; }
    }
}
