using System;
using System.Collections.Generic;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Steps run one after another: each step's action runs, then its delay passes before the
    /// next step; onFinish runs after the last delay.
    /// </summary>
    public class TaskQueue
    {
        private readonly List<KeyValuePair<Action, float>> steps = new List<KeyValuePair<Action, float>>();
        private Action onFinish;

        public TaskQueue AddTaskQueue(Action action, float delay)
        {
            steps.Add(new KeyValuePair<Action, float>(action, delay));
            return this;
        }

        /// <summary>
        /// Runs the first step at once; the rest follow on TaskQueueManager's tick.
        /// </summary>
        public void Start(Action onFinish)
        {
            this.onFinish = onFinish;
            RunStep(0);
        }

        private void RunStep(int index)
        {
            if (index >= steps.Count)
            {
                onFinish();
                return;
            }

            steps[index].Key();
            TaskQueueManager.DelayAction(() => RunStep(index + 1), steps[index].Value);
        }
    }
}
