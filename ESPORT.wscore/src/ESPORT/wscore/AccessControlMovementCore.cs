/*
 * Exposes read, create, update, delete and listing operations for access control movements, plus a
 * problem-resolution lookup. Each method creates its own business-layer AccessControlMovement
 * object, forwards its arguments, keeps the result and disposes the object before returning, so
 * calls share no state. Create and SetAccessControlManualMovement both end in
 * SetAccessControlMovement and differ only in whether an id is supplied.
 */
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.Data.AccessControlMovement;

namespace ESPORT.wscore
{
    public class AccessControlMovementCore
    {
        public AccessControlMovement Read(string id, AccessControlMovementInputParameters request)
        {
            AccessControlMovement result = null;

            using (ESPORT.BLLv3.AccessControlMovement.AccessControlMovement movement = new ESPORT.BLLv3.AccessControlMovement.AccessControlMovement())
            {
                result = movement.GetAccessControlMovement(id, request);
            }

            return result;
        }
        
        /// <summary>
        /// Records a movement for the given id through SetAccessControlMovement, passing the id
        /// string as is, without parsing.
        /// </summary>
        public AccessControlMovement Create(string id, AccessControlMovementRequest request)
        {
            AccessControlMovement result = null;

            using (ESPORT.BLLv3.AccessControlMovement.AccessControlMovement movement = new ESPORT.BLLv3.AccessControlMovement.AccessControlMovement())
            {
                result = movement.SetAccessControlMovement(id, request);
            }

            return result;
        }
        
        /// <summary>
        /// Takes the same write path as Create but with a null id, so the movement is set from the
        /// request alone.
        /// </summary>
        public AccessControlMovement SetAccessControlManualMovement( AccessControlMovementRequest request)
        {
            AccessControlMovement result = null;

            using (ESPORT.BLLv3.AccessControlMovement.AccessControlMovement movement = new ESPORT.BLLv3.AccessControlMovement.AccessControlMovement())
            {
                result = movement.SetAccessControlMovement(null, request);
            }

            return result;
        }

        public AccessControlMovement Update(string id, AccessControlMovementInputParameters request)
        {
            AccessControlMovement result = null;

            using (ESPORT.BLLv3.AccessControlMovement.AccessControlMovement movement = new ESPORT.BLLv3.AccessControlMovement.AccessControlMovement())
            {
                result = movement.UpdateAccessControlMovement(id, request);
            }

            return result;
        }

        /// <summary>
        /// Returns whatever movement object DeleteAccessControlMovement produces rather than a
        /// success flag.
        /// </summary>
        public AccessControlMovement Delete(string id, AccessControlMovementInputParameters request)
        {
            AccessControlMovement result = null;

            using (ESPORT.BLLv3.AccessControlMovement.AccessControlMovement movement = new ESPORT.BLLv3.AccessControlMovement.AccessControlMovement())
            {
                result = movement.DeleteAccessControlMovement(id, request);
            }

            return result;
        }

        /// <summary>
        /// Lists movements matching the parameters, and unlike the other methods takes no separate
        /// id.
        /// </summary>
        public IEnumerable<AccessControlMovement> GetAccessControlMovements(AccessControlMovementInputParameters request)
        {
            IEnumerable<AccessControlMovement> result = null;

            using (ESPORT.BLLv3.AccessControlMovement.AccessControlMovement movement = new ESPORT.BLLv3.AccessControlMovement.AccessControlMovement())
            {
                result = movement.GetAccessControlMovements(request);
            }

            return result;
        }

        /// <summary>
        /// The id is read from request.Id inside the using block, so a null request throws a
        /// NullReferenceException there, and the business object is still disposed as the exception
        /// leaves the block.
        /// </summary>
        public AccessControlProblemSolutionResponse GetAccessControlProblemResolution(AccessControlMovementRequest request)
        {
            AccessControlProblemSolutionResponse result = null;

            using (ESPORT.BLLv3.AccessControlMovement.AccessControlMovement movement = new ESPORT.BLLv3.AccessControlMovement.AccessControlMovement())
            {
                result = movement.GetAccessControlProblemSolution(request.Id, request);
            }

            return result;
        }
    }
}
