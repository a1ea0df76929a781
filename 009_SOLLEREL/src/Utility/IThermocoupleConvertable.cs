/*
 * Contract for converting between temperature and thermocouple EMF both ways.
 */
namespace SOLLEREL.Utility
{
    interface IThermocoupleConvertable
    {
        double TemperatureToEMF(double temperature);
        double EMFToTemperature(double E, double referenceTemperature);
    }
}
