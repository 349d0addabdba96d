/*
 * Holds one process-wide static flag, isFunction, which is false by default until Configure
 * assigns it; repeated calls overwrite it.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Resources;
using System.Security.Claims;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.shared.Helpers
{
    public class AppContext4
    {
       
        public static bool isFunction;
        public static void Configure(bool _isFunction)
        {
           
            isFunction = _isFunction;
           
        }
    }
}
