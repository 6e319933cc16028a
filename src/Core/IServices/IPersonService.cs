/*
 * WCF service contract for person records. Each operation exchanges PersonDto values and returns a
 * Response envelope that carries success, error text and broken rules.
 */
using Core.Dtos;
using Core.Messages;
using Core.Queries;
using System.ServiceModel;

namespace Core.IServices
{
    [ServiceContract]
    public interface IPersonService
    {
        [OperationContract]
        Response<PersonDto> FindById(int id);

        [OperationContract]
        QueryResponse<PersonDto> FindBy(PersonQuery query);

        [OperationContract]
        Response<int> Add(PersonDto dto);

        [OperationContract]
        Response Edit(int id, PersonDto dto);

        [OperationContract]
        Response Delete(int id);
    }
}
