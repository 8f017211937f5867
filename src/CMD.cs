/*
 * Runs an external process from a ProcessStartInfo and collects its standard output and error
 * lines into the queue held in Args. With sync set, the caller blocks until the process exits.
 * Otherwise a new thread runs it and then invokes the callback. Lines arrive on the process's
 * event threads, so each enqueue locks the queue object itself; a reader should lock the same
 * object. running reads true from process creation until the exit is recorded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public class CMD
{
    public class Args
    {
        /// <summary>
        /// Created in Start if left null; passing a queue in lets the caller read lines while the
        /// process is still running.
        /// </summary>
        public Queue<Output> outputs;
        public Action callback = null;
        public bool sync = false;
        public bool log = false;
    }
    public class Output
    {
        public readonly string data;
        public readonly bool error;
        public Output(string dat, bool err = false) { data = dat; error = err; }
        public override string ToString() { return data; }
    }

    private Process process = null;
    private bool exited = false;

    private void Stop()
    {
        // Kills only while running; after exit, or before creation, it does nothing.
        if (running) process.Kill();
    }

    private void Start(ProcessStartInfo psi, Args args)
    {
        if (args.outputs == null) args.outputs = new Queue<Output>();
        // The using block disposes the Process after exit, while the process field keeps referring
        // to it.
        using (var p = process = new Process { StartInfo = psi })
        {
            if (args.log) UnityEngine.Debug.Log(psi.FileName + " : " + psi.Arguments);
            // StartInfo is the passed psi, so these redirect settings are written onto the
            // caller's object.
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.Start();
            // Handlers are attached before BeginOutputReadLine, which is what starts line
            // delivery; empty lines are dropped.
            process.OutputDataReceived += (obj, eve) => { if (!string.IsNullOrEmpty(eve.Data)) lock (args.outputs) args.outputs.Enqueue(new Output(eve.Data)); };
            process.ErrorDataReceived += (obj, eve) => { if (!string.IsNullOrEmpty(eve.Data)) lock (args.outputs) args.outputs.Enqueue(new Output(eve.Data, true)); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            process.WaitForExit();
            // Set only after WaitForExit returns, which is what turns running false.
            exited = true;
            if (args.log) UnityEngine.Debug.Log(psi.FileName + " : ExitCode = " + process.ExitCode);
        }
    }

    public bool running { get { return process != null && !exited; } }

    /// <summary>
    /// In async mode this returns at once; right after it returns, process may still be null, so
    /// running can read false.
    /// </summary>
    public static CMD Run(ProcessStartInfo psi, Args args)
    {
        var cmd = new CMD();
        if (args.sync)
            cmd.Start(psi, args);
        else
            new Thread(() =>
            {
                cmd.Start(psi, args);
                if (args.callback != null) args.callback();
            }).Start();
        return cmd;
    }

    /// <summary>
    /// Ends the process on a new thread so the caller is not blocked. Null is ignored.
    /// </summary>
    public static void Stop(CMD cmd)
    {
        if (cmd == null) return;
        new Thread(() =>
        {
            cmd.Stop();
        }).Start();
    }
}
