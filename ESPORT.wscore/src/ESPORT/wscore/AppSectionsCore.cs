/*
 * Loads app sections for an id in a blocking form and an asynchronous form, each through its own
 * AppSectionsManager.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ESPORT.BLLv3.PortalSections;
using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class AppSectionsCore
    {
        public IEnumerable<AppSection> Read(string id, AppSectionsInputParameters request)
        {
            using (AppSectionsManager modPortalSections = new AppSectionsManager())
            {
                return modPortalSections.GetAppSections(id, request);
            }
        }

        /// <summary>
        /// Awaiting inside the using block keeps the manager alive until GetAppSectionsAsync
        /// completes, whereas returning the task without await would dispose it while the call may
        /// still be running.
        /// </summary>
        public async Task<IEnumerable<AppSection>> ReadAsync(string id, AppSectionsInputParameters request)
        {
            using (AppSectionsManager modPortalSections = new AppSectionsManager())
            {
                return await modPortalSections.GetAppSectionsAsync(id, request);
            }
        }
    }
}
