/*
 * Create and Update each open a fresh MposTracer and forward the request together with operId.
 * Each returns the tracer's nullable int result, and the tracer is disposed before that value is
 * returned.
 */
using ESPORT.BLLv3.Mpos;
using ESPORT.Contracts;
using System;
 
namespace ESPORT.wscore
{
    public class MposCore
    {
        public int? Create(string id, MposTraceInputParameters request, Guid operId)
        {
            int? resp = null;

            using (MposTracer bll = new MposTracer())
            {
                resp = bll.Create(request, operId);
            }

            return resp;
        }

        public int? Update(string id, MposTraceInputParameters request, Guid operId)
        {
            int? resp = null;

            using (MposTracer bll = new MposTracer())
            {
                resp = bll.Update(request, operId);
            }

            return resp;
        }
    }
}
