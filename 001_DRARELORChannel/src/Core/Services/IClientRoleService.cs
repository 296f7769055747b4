/*
 * Declares how the client gets its menu list, with the shared service factory kept beside the menu
 * query.
 */
using System.Collections.Generic;
using DRARELOR.Channel.Client.Services;
using DRARELOR.Channel.Core.Models;

namespace DRARELOR.Channel.Core.Services
{
    public interface IClientRoleService
    {
        IServiceFactory Factory { get; set; }

        IList<FormMenuModel> GetClientMenus();
    }
}
