/*
 * Creates or renames a company: POST adds one, and PUT renames the one whose id is in the path.
 * Both take the name from the JSON body and refuse a blank name or one another company already
 * uses, ignoring case. They then commit a NEW_COMPANY or UPDATE_COMPANY transaction on the shared
 * core state as the current user. The reply carries the committed company's id and lock version.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using LorneRo.Shared.ViewModel;
using Model = VelteVik.Data.Storage.Model;

namespace LorneRo.Shared.WebApi
{
    public class CompanyUpdateWebApi : WebApiBase
    {
        private CoreStateContainer _coreStateContainer;

        /// <summary>
        /// The main pattern carries the company id that PUT uses, and the bare /companies alternate
        /// serves POST, where there is no id.
        /// </summary>
        public CompanyUpdateWebApi(CoreStateContainer coreStateContainer) : base(@"/companies/(?<company_id>\d+)")
        {
            _coreStateContainer = coreStateContainer;

            AddAlternateUriRegex(@"/companies");
        }

        protected override WebApiResponse HandlePost(WebApiRequest request)
        {
            return HandlePostOrPut(request);
        }

        protected override WebApiResponse HandlePut(WebApiRequest request)
        {
            // A missing or unparsable id segment becomes 0 through GetValueOrDefault.
            var companyId = GetMatchingRegexParameters(request)["company_id"].FirstOrDefault().ToInt32().GetValueOrDefault();
            return HandlePostOrPut(request, companyId);
        }

        private WebApiResponse HandlePostOrPut(WebApiRequest request, int? companyId = null)
        {
            var requestJson = JObject.Parse(request.Options.Body);
            // The recursive path finds a name property at any depth in the body, and Newtonsoft's
            // SelectToken throws if more than one token matches.
            var nameToken = requestJson.SelectToken("$..name");
            // An object or array under name is not a JValue, so it falls back to an empty string
            // and fails the check below.
            var name = ((nameToken as JValue)?.Value ?? string.Empty).ToString().Trim();

            if (string.IsNullOrWhiteSpace(name))
            {
                return WebApiResponse.Error("The 'Name' field can not be empty.");
            }

            var companies = _coreStateContainer.Companies.Values.ToList();
            // For POST companyId is null, so the Id comparison is false for every company and the
            // new Model.Company is used; for PUT the matching company is cloned and the clone is
            // edited.
            var itemToModify = companies.FirstOrDefault(item => item.Id == companyId).Clone() ?? new Model.Company();
            itemToModify.Name = name;

            // The company being edited is excluded by Id, so changing only the letter case of its
            // own name passes, while a clash with another company returns ExistsError with that
            // company's id.
            var existingCompany = companies.FirstOrDefault(item => item.Id != itemToModify.Id && item.Name.EqualsIgnoreCase(itemToModify.Name));
            if (existingCompany != null)
            {
                return new WebApiResponse
                {
                    ResponseCode = WebApiResponseCode.ExistsError,
                    Body = new { message = "That company already exists.", errors = new { company = new { id = existingCompany.Id } } }.AsJson()
                };
            }

            var currentUser = Container.Get<IApp>().CurrentUser;
            UnsubmittedTransaction transaction;

            // Id 0 marks a company not yet stored, and new companies start active.
            if (itemToModify.Id == 0)
            {
                itemToModify.IsActive = true;
                transaction = _coreStateContainer.CreateTransaction(TransactionType.NEW_COMPANY, _coreStateContainer.Companies, itemToModify);
            }
            else
            {
                transaction = _coreStateContainer.CreateTransaction(TransactionType.UPDATE_COMPANY, _coreStateContainer.Companies, itemToModify);
            }

            // The commit result is searched for its first Model.Company, whose Id and LockVersion
            // form the reply.
            var committedItem = _coreStateContainer
                .CommitTransaction(currentUser, transaction)
                .OfType<Model.Company>()
                .FirstOrDefault();

            return new WebApiResponse
            {
                Body = Newtonsoft.Json.JsonConvert.SerializeObject(new
                {
                    company_id = committedItem.Id,
                    version = committedItem.LockVersion
                })
            };
        }
    }
}
