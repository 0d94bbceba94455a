/*
 * Reads, creates and updates scheduled processes and their execution tasks, and hands out the next
 * id. Every method builds its own Processes object, forwards the request and returns what that
 * object gives back, disposing it on return. Process methods yield ProcessScheduler records and
 * task methods yield ProcessExecution records, though all six take the same
 * ProcessSchedulerRequest.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.Processes;
using ESPORT.Contracts;
using ESPORT.Data.Scheduler;
using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class ProcessesCore
    {
        public IEnumerable<ProcessScheduler> Read(ProcessSchedulerRequest request)
        {
            using (Processes process = new Processes())
            {
                return process.GetProcess(request);
            }
        }

        /// <summary>
        /// Create and Update return a sequence of process records, not a single record.
        /// </summary>
        public IEnumerable<ProcessScheduler> Create(ProcessSchedulerRequest request)
        {
            using (Processes process = new Processes())
            {
                return process.CreateProcess(request);
            }
        }

        public IEnumerable<ProcessScheduler> Update(ProcessSchedulerRequest request)
        {
            using (Processes process = new Processes())
            {
                return process.UpdateProcess(request);
            }
        }

        public IEnumerable<ProcessExecution> ReadTask(ProcessSchedulerRequest request)
        {
            using (Processes process = new Processes())
            {
                return process.GetTask(request);
            }
        }

        public IEnumerable<ProcessExecution> CreateTask(ProcessSchedulerRequest request)
        {
            using (Processes process = new Processes())
            {
                return process.CreateTask(request);
            }
        }

        public IEnumerable<ProcessExecution> UpdateTask(ProcessSchedulerRequest request)
        {
            using (Processes process = new Processes())
            {
                return process.UpdateTask(request);
            }
        }

        /// <summary>
        /// Takes no request, and the int comes straight from GetNextId on Processes.
        /// </summary>
        public int GetNextId()
        {
            using (ESPORT.BLLv3.Processes.Processes backgroundProcess = new ESPORT.BLLv3.Processes.Processes())
            {
                return backgroundProcess.GetNextId();
            }
        }
    }
}
