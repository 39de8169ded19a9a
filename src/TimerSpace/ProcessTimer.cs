/*
 * Provides callback timers that run as coroutines on one shared host object.
 * ProcessCoroutine.control finds or creates the object named Global Timer with its component, and
 * StartNewCorutine starts a timer's run there unless the timer is already running or has a zero
 * delay. A ProcessTimer waits its delay, then calls its function once or repeatedly. Dispose sets
 * a break flag and clears the enumerator, which lets start() launch a new run.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TimerSpace
{
    public class ProcessCoroutine : MonoBehaviour
    {
        static string objName = "Global Timer";
        static ProcessCoroutine process = null;
        static GameObject globalTimerObj = null;

        /// <summary>
        /// The host is rebuilt when either cached reference is gone, e.g. after a scene load
        /// destroys the object; it is looked up by name first so an existing host is reused.
        /// </summary>
        public static ProcessCoroutine control
        {
            get
            {
                if (process == null || globalTimerObj == null)
                {
                    globalTimerObj = GameObject.Find(objName) ?? new GameObject(objName);
                    process = globalTimerObj.GetComponent<ProcessCoroutine>();

                    if (process == null)
                        process = globalTimerObj.AddComponent<ProcessCoroutine>();
                }

                // Set on every access, so a host that was switched off is switched back on before
                // coroutines start on it.
                globalTimerObj.active = true;

                return process;
            }
        }

        public void StartNewCorutine(ProcessTimer timer)
        {
            if (timer == null)
                return;

            // A timer that is running or has a delay of 0 is disposed instead of started.
            if (!globalTimerObj.active || timer.onProcess || (timer.expired <= 0.0f))
                timer.Dispose();
            else
                timer.cast = StartCoroutine(timer.numerator);
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }
    }

    public class ProcessTimer : IDisposable
    {
        private FunctionToCast function;
        private float timerTime;
        private Coroutine coroutine;
        private IEnumerator coroutineNumerator;
        private bool breakAfterDone;

        /// <summary>
        /// Private, so timers are made only through StartNewTimer.
        /// </summary>
        private ProcessTimer() { }

        public bool repeatTimer { get; set; }
        public bool onProcess { private set; get; }

        public static ProcessTimer StartNewTimer(float timeSec, FunctionToCast function)
        {
            return StartNewTimer(timeSec, false, function);
        }

        public static ProcessTimer StartNewTimer(float timeSec, bool repeat, FunctionToCast function)
        {
            ProcessTimer newTimer = new ProcessTimer();

            newTimer.expired = timeSec;
            newTimer.repeatTimer = repeat;
            newTimer.action = function;
            ProcessCoroutine.control.StartNewCorutine(newTimer);

            return newTimer;
        }

        public bool start()
        {
            // A null enumerator means no run is active, so a running timer returns false.
            if (coroutineNumerator == null)
            {
                ProcessCoroutine.control.StartNewCorutine(this);
                return true;
            }

            return false;
        }

        public bool stop()
        {
            if (coroutineNumerator != null)
            {
                Dispose();
                return true;
            }

            return false;
        }

        public Coroutine cast
        {
            get { return coroutine; }
            set { coroutine = value; }
        }

        /// <summary>
        /// Each read creates a fresh LocalCoroutine, so every start gets a new run.
        /// </summary>
        public IEnumerator numerator
        {
            get
            {
                coroutineNumerator = LocalCoroutine();
                return coroutineNumerator;
            }
            set { coroutineNumerator = value; }
        }

        IEnumerator LocalCoroutine()
        {
            if (!repeatTimer)
            {
                onProcess = true;

                // After the delay, a one-frame yield gives Dispose a chance to set breakAfterDone
                // before the function is called.
                yield return new WaitForSeconds(expired);
                yield return string.Empty;

                if (breakAfterDone)
                {
                    breakAfterDone = false;
                    yield break;
                }

                CastDone();

                // A timer switched to repeating during its first wait falls through into the loop
                // below instead of ending.
                if (!repeatTimer)
                    yield break;
            }

            while (repeatTimer)
            {
                onProcess = true;

                yield return new WaitForSeconds(expired);
                yield return string.Empty;

                if (breakAfterDone)
                {
                    breakAfterDone = false;
                    yield break;
                }

                CastDone();
            }
        }

        void CastDone()
        {
            if (function != null)
                function();

            // One-shot timers release themselves after the callback, and repeating ones keep
            // running. The run ends here, so the flag is cleared for the next start().
            if (!repeatTimer)
            {
                Dispose();
                breakAfterDone = false;
            }
        }

        public FunctionToCast action
        {
            get { return function; }
            // Null is ignored, so this setter cannot clear an existing function.
            set { if (value != null) function = value; }
        }

        public float expired
        {
            get { return timerTime; }
            // Negative delays clamp to 0; e.g., -2 stores 0, which StartNewCorutine disposes
            // instead of running.
            set { timerTime = (value < 0f) ? 0f : value; }
        }

        public void Dispose()
        {
            breakAfterDone = true;

            // While the run waits on WaitForSeconds, one manual MoveNext steps it past that yield;
            // breakAfterDone, already set, then stops the run at its next check without calling
            // the function.
            if (coroutineNumerator != null && coroutineNumerator.Current != null &&
                coroutineNumerator.Current.GetType() == typeof(WaitForSeconds))
                coroutineNumerator.MoveNext();

            coroutineNumerator = null;
            onProcess = false;
        }
    }
}
