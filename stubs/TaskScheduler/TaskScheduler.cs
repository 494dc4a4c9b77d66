// Stand-in for Windows' Task Scheduler (Microsoft.Win32.TaskScheduler, which these machines lack): the members
// that iPaper's IPAG calls. Each registered task is kept as one text file (name, then each weekly trigger's days
// and hour, then each action's program and arguments) in the folder of the setting TaskFolder ("Tasks" beside
// the exe); registering a name again replaces its file. Nothing is ever run.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    [Flags]
    public enum DaysOfTheWeek : short { Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64 }

    public class WeeklyTrigger
    {
        public WeeklyTrigger(DaysOfTheWeek daysOfWeek) { DaysOfWeek = daysOfWeek; }
        public DaysOfTheWeek DaysOfWeek { get; set; }
        public DateTime StartBoundary { get; set; }
    }

    public class ExecAction
    {
        public ExecAction(string path, string arguments) { Path = path; Arguments = arguments; }
        public string Path { get; set; }
        public string Arguments { get; set; }
    }

    public class TaskDefinition
    {
        public List<WeeklyTrigger> Triggers { get; } = new List<WeeklyTrigger>();
        public List<ExecAction> Actions { get; } = new List<ExecAction>();
    }

    public class TaskFolder
    {
        public void RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["TaskFolder"] ?? "Tasks");
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, path + ".txt"), new[] { "Name: " + path }
                .Concat(definition.Triggers.Select(t => "Weekly: " + t.DaysOfWeek + " at " + t.StartBoundary.ToString("HH:mm")))
                .Concat(definition.Actions.Select(a => "Exec: " + a.Path + " " + a.Arguments)));
        }
    }

    public class TaskService : IDisposable
    {
        public TaskFolder RootFolder { get; } = new TaskFolder();
        public TaskDefinition NewTask() => new TaskDefinition();
        public void Dispose() { }
    }
}
