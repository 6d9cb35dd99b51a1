/*
 * Keeps a static list of descriptions for started worker threads so they can be looked up or
 * aborted by id. Update runs each description's result callback once its ready flag is set. Start
 * records the description before the thread begins. All id lookups go through Contains, which
 * returns the first entry whose id matches. Update runs callbacks on whichever thread calls it, so
 * polling it from the main loop keeps result callbacks on that thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Lorlebex
{
    namespace Threading
    {
        public static class ThreadManager
        {
            /// <summary>
            /// Entries are only ever added in this class, so finished or aborted threads stay
            /// listed and still match lookups by id.
            /// </summary>
            static List<ThreadDescription> descs = new List<ThreadDescription>();

            /// <summary>
            /// Start a new <see cref="Thread"/>.
            /// </summary>
            /// <param name="method"> An <see cref="Action"/> thats operated in another thread. </param>
            /// <param name="id"> Note that the <paramref name="id"/> can be null, in that case the name of the method will be used instead. </param>
            public static void Start(Action method, string id)
            {
                Thread thread = new Thread(method.Invoke);

                var d = new ThreadDescription
                {
                    id = id == null ? method.Method.Name : id,
                    thread = thread,
                    action = method
                };

                descs.Add(d);

                thread.Start();
            }

            public static void Update()
            {
                if (descs.Count > 0)
                {
                    for (int i = 0; i < descs.Count; i++)
                    {
                        var description = descs[i];

                        // The flag is cleared before result runs, so a callback that sets isReady
                        // again is run again in the same pass instead of waiting for the next
                        // Update.
                        while (description.isReady)
                        {
                            description.isReady = false;

                            description.result();
                        }
                    }
                }
            }

            public static ThreadDescription GetDescription(string id)
            {
                ThreadDescription desc;

                if (Contains(id, out desc))
                    return desc;

                else UnityEngine.Debug.Log("No thread description found in the name " + id);

                return null;
            }

            public static void Abort(string id)
            {
                ThreadDescription desc;

                if (Contains(id, out desc))
                    desc.thread.Abort();

                else UnityEngine.Debug.Log("No thread description found in the name " + id);
            }

            public static void AbortAll()
            {
                if (descs.Count > 0)
                {
                    for (int i = 0; i < descs.Count; i++)
                    {
                        // Every listed thread is aborted, including ones that have already
                        // finished.
                        descs[i].thread.Abort();
                    }
                }
            }

            static bool Contains(string id, out ThreadDescription desc)
            {
                if (descs.Count > 0)
                {
                    for (int i = 0; i < descs.Count; i++)
                    {
                        if (descs[i].id == id)
                        {
                            desc = descs[i];

                            return true;
                        }
                    }

                    desc = null;

                    return false;
                }
                else
                {
                    // An empty list is reported as an error here, and the calling method then logs
                    // its own not-found message as well.
                    UnityEngine.Debug.LogError("No thread descriptions available.");

                    desc = null;

                    return false;
                }
            }
        }
    }
}
