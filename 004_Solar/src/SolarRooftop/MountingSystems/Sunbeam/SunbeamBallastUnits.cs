/*
 * Supplies the ballast unit catalogue for a Sunbeam product. Nova units are fetched from a remote
 * endpoint and deserialized from JSON, Supra units come from a fixed list, and any other product
 * yields an empty list. A failed Nova request or JSON that cannot be parsed is logged and leaves
 * the Nova list empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Solar.Core;
using Solar.Core.Settings;
using SolarRooftop.MountingSystems.Sunbeam.Nova;
using SolarRooftop.MountingSystems.Sunbeam.Nova.JSON;

namespace SolarRooftop.MountingSystems.Sunbeam
{
    internal static class SunbeamBallastUnits
    {
        public static List<BallastUnit> GetBallastUnits(Product product)
        {
            switch (product)
            {
                case Product.Nova:
                    var sunbeamBallastUnits = new List<SunbeamBallastUnit>();
                    // Task.Run runs the async request on the thread pool and .Result blocks until
                    // it completes, so the caller waits synchronously for the response.
                    var result = Task.Run(async () => await NovaRequestSender.GetRequest(MountingSystemsConstants.Nova.BallastUnitsEndPoint)).Result;
                    if (!result.Success)
                    {
                        // The list stays empty, so an unsuccessful response returns no units.
                        Logger.Error(result.Errors, true);
                    }
                    else
                    {
                        try
                        {
                            // An empty body or a JSON literal null leaves the list empty.
                            sunbeamBallastUnits = JsonConvert.DeserializeObject<List<SunbeamBallastUnit>>(result.Content) ?? sunbeamBallastUnits;
                        }
                        catch (JsonException ex)
                        {
                            // Logged instead of rethrown; the list keeps its empty starting value.
                            Logger.Error(ex, true);
                        }
                    }
                    // Each deserialized Sunbeam unit is converted to the shared BallastUnit type.
                    return sunbeamBallastUnits.Select(s => s.GetBallastUnit()).ToList();
                case Product.Supra:
                    // Nine fixed units, with first arguments running from 1 to 9.
                    return new List<BallastUnit>
                    {
                        new BallastUnit(1,210,105,80,4),
                        new BallastUnit(2,200,100,80,3.4),
                        new BallastUnit(3,300,300,45,9),
                        new BallastUnit(4,300,300,50,10),
                        new BallastUnit(5,300,300,60,11),
                        new BallastUnit(6,300,300,80,16),
                        new BallastUnit(7,300,300,40,8),
                        new BallastUnit(8,300,150,50,5),
                        new BallastUnit(9,300,200,90,10)
                    };
                default:
                    // Products other than Nova and Supra have no ballast units.
                    return new List<BallastUnit>();
            }
        }
    }
}
