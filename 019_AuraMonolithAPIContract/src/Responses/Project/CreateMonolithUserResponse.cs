/*
 * Returns the two identifiers, user and company, for a created user, both fixed once set.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses.Project
{
    public class CreateMonolithUserResponse
    {
        /// <summary>
        /// Protected with an empty body, so both identifiers stay Guid.Empty unless an initializer
        /// sets them.
        /// </summary>
        protected CreateMonolithUserResponse()
        {

        }

        public CreateMonolithUserResponse(Guid userId, Guid companyId)
        {
            UserId = userId;
            CompanyId = companyId;
        }

        public Guid UserId
        {
            get;
            init;
        }

        public Guid CompanyId
        {
            get;
            init;
        }
    }
}
