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
        private readonly string name;
        private readonly List<KeyValuePair<Action, float>> steps = new List<KeyValuePair<Action, float>>();
        private Action onFinish;

        public TaskQueue(string name)
        {
            this.name = name;
        }

        public TaskQueue AddTaskQueue(Action action, float delay)
        {
            steps.Add(new KeyValuePair<Action, float>(action, delay));
            return this;
        }

        /// <summary>
        /// Runs the first step at once; the rest follow on TaskQueueManager's tick, in the group
        /// named after the queue.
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
                onFinish?.Invoke();
                return;
            }

            steps[index].Key?.Invoke();
            TaskQueueManager.DelayAction(() => RunStep(index + 1), steps[index].Value, name);
        }
    }
}
