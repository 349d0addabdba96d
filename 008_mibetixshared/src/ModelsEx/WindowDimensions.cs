/*
 * Holds a width and a height as two plain integers with no checks, so zero or negative values pass
 * through unchanged.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Claims;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Text.Json.Serialization;

namespace mibetix.shared.ModelsEx
{
    public class WindowDimensions
{
    public int Width {get;set;}
    public int Height {get;set;}
}
}
