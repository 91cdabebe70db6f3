/*
 * Keeps one static list of catchers shared by every caller, and ThrowError walks that list in
 * registration order. Each catcher receives the sender and the exception, either directly or on
 * the catcher's own thread.
 */
using System;
using TalroRix;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
namespace TalroRix {
    [Obfuscation(Exclude=false, ApplyToMembers=true)]
    public class ErrorManager {
        /// <summary>
        /// Holds only ITalroRixErrorCatcher objects, because AddErrorCatcher filters them, and the
        /// cast in ThrowError relies on this. The list is synchronized, as catchers may be added
        /// and removed on any thread.
        /// </summary>
        private static ArrayList s_apErrorCatchers = ArrayList.Synchronized(new ArrayList());
        public static void AddErrorCatcher(object objErrorCatcher) {
            try {
                // Other objects are ignored without error, and a catcher added twice is stored
                // twice and called twice for each exception.
                if (objErrorCatcher is ITalroRixErrorCatcher) 
                    s_apErrorCatchers.Add(objErrorCatcher);
                
            } catch {}
        }
        public static void RemoveErrorCatcher(object objErrorCatcher) {
            s_apErrorCatchers.Remove(objErrorCatcher);
        }
        /// <summary>
        /// Matches ProcessException so that BeginInvoke can pass the sender and the exception as
        /// its argument array.
        /// </summary>
        private delegate void DelegateProcessException (object sender, Exception exception);
        public static void ThrowError(object objSender, System.Exception exception) {
            // A failure in one catcher is swallowed and the loop goes on, so later catchers are
            // still called for this exception. The loop walks a copy, so catchers may be added or
            // removed meanwhile.
            foreach(object catcher in s_apErrorCatchers.ToArray()) {
                try {
                    ITalroRixErrorCatcher errorCatcher = (ITalroRixErrorCatcher) catcher;
                    if (null != errorCatcher) {
                        ISynchronizeInvoke target = null;
                        if (errorCatcher is ISynchronizeInvoke) {
                            target = (ISynchronizeInvoke) errorCatcher;
                        }
                        if ((target != null) && (target.InvokeRequired)) {
                            // Passes the exception processing to the target's thread
                            ISynchronizeInvoke sync = target;
                            DelegateProcessException eh = new DelegateProcessException (errorCatcher.ProcessException);
                            IAsyncResult result = sync.BeginInvoke(eh, new object []{objSender, exception});
                            if (result != null) {
                                // If the call is still pending after one second, EndInvoke is
                                // skipped and the loop moves on, though the queued call may still
                                // run later.
                                if (!result.IsCompleted) 
                                    result.AsyncWaitHandle.WaitOne(1000, true);
                                if (result.IsCompleted)
                                    sync.EndInvoke (result);
                            }
                        }
                        else {
                            // no thread change
                            errorCatcher.ProcessException (objSender, exception);
                        }
                    }
                }
                catch (Exception) {
                    // Swallow this exception to ensure the original exception gets thrown
                }
            }
        }

    }
}
