/*
 * Paged query result holding one page of items and its paging figures. PageCount is worked out
 * from TotalCount and PageSize.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Core.Messages
{
    [DataContract]
    public class QueryResponse<T> : Response
    {
        public QueryResponse()
        {

        }

        [DataMember]
        public IList<T> List { get; set; }

        [DataMember]
        public int PageNumber { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        [DataMember]
        public int PageCount
        {
            get
            {
                // A PageSize of zero gives 0 pages instead of dividing by zero.
                if (PageSize == 0) return 0;
                // Rounds up, so a TotalCount of 25 with a PageSize of 10 gives 2.5, which becomes
                // 3 pages.
                return (int)Math.Ceiling((decimal)TotalCount / PageSize);
            }
            // The empty setter lets the serializer handle the member, and it ignores incoming
            // values.
            internal set { }
        }

        [DataMember]
        public int TotalCount { get; set; }
    }
}
