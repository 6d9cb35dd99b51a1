/*
 * Holds the bookkeeping for one worker thread tracked by ThreadManager.
 */
using System;
using System.Threading;

public class ThreadDescription
{
    public string id;

    public Thread thread;

    public Action action;

    public Action result;

    public bool isReady;
}
