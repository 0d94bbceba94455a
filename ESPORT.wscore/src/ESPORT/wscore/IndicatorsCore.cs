/*
 * Returns the current indicator measurements for the id and request through an Indicators object
 * that is disposed before returning.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.Indicators;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class IndicatorsCore
    {
        public IEnumerable<IndicatorMeasurment> Read(string id, IndicatorsInputParameters request)
        {
            IEnumerable<IndicatorMeasurment> result = null;

            using (Indicators indicators = new Indicators())
            {
                result = indicators.GetCurrentIndicators(id, request);
            }

            return result;
        }
    }
}
