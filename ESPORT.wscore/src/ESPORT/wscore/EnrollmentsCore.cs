/*
 * Reads enrollments, lists them per user and renews them, all keyed by a Guid taken from the id
 * string and served by a business-layer Enrollments object created for each call. Read tolerates a
 * bad id by passing null, while the other two skip the call entirely.
 */
using System;
using System.Collections.Generic;
using ESPORT.BLLv3.Enrollments;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class EnrollmentsCore
    {
        public IEnumerable<Enrollment> Read(string id, EnrollmentInputParameters request)
        {
            // A non-Guid id becomes null and is still passed to GetEnrollments.
            Guid? enrollmentId = null;

            if (Guid.TryParse(id, out Guid guid))
            {
                enrollmentId = guid;
            }

            IEnumerable<Enrollment> result = null;

            using (Enrollments enrollments = new Enrollments())
            {
                result = enrollments.GetEnrollments(enrollmentId, request);
            }

            return result;
        }

        public IEnumerable<Enrollment> UserEnrollments(string id, EnrollmentInputParameters request)
        {
            IEnumerable<Enrollment> result = null;

            // If id is not a Guid, no Enrollments object is created and null is returned.
            if (Guid.TryParse(id, out Guid guid))
            {
                using (Enrollments enrollments = new Enrollments())
                {
                    result = enrollments.GetUserEnrollmentsAsync2(guid, request);
                }
            }

            return result;
        }

        public IEnumerable<Enrollment> RenewEnrollment(string id, EnrollmentInputParameters request)
        {
            IEnumerable<Enrollment> result = null;

            // Uses the same guard as UserEnrollments, so a non-Guid id returns null without
            // renewing anything.
            if (Guid.TryParse(id, out Guid guid))
            {
                using (Enrollments enrollments = new Enrollments())
                {
                    result = enrollments.RenewEnrollment(guid, request);
                }
            }

            return result;
        }
    }
}
