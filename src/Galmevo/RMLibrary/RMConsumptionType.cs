/*
 * Consumption types with fixed numbers 1 to 8; DrillLength is 6 and ExplVolume is 7, so source
 * order differs from numeric order.
 */
namespace Galmevo.RMLibrary {
    public enum RMConsumptionType { ISItems=1,
                                    ISLength,
                                    ExplItems,
                                    ExplWeight,
                                    ExplLength,
                                    ExplVolume=7,
                                    DrillLength=6,
                                    Items=8 };
}
