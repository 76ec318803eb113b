/*
 * Defines the state shared by core and project containers: one EntityContainer per entity type,
 * concurrent dictionaries of stored and unsubmitted transactions, sync and restore flags, a
 * settings provider and a server API. Local edits go through CreateTransaction, which yields an
 * UnsubmittedTransaction, and CommitTransaction, which returns a list of entity roots. The
 * ApplyingTransaction event, CreateApplyingTransactionObservable and RegisterTransactionObserver
 * offer three ways to follow transactions. Check, Get, Save and Remove groups handle binary
 * content for drawings, PDFs, attachments and thumbnails, and the Discard, Duplicate and Overwrite
 * handlers deal with sync conflicts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json.Linq;
using File = VelteVik.Data.Storage.Model.File;

namespace VelteVik.Data.Storage
{
    public interface IStateContainerBase : INotifyPropertyChanged
    {

        /// <summary>
        /// Actions, Companies, Drawings and Forms are get-only here, while every other container
        /// also has a setter, so callers can replace those containers but not these four.
        /// </summary>
        EntityContainer<ApeAction> Actions { get; }

        ISettingsProvider App { get; set; }

        EntityContainer<Company> Companies { get; }

        string ConnectedServer { get; }

        
        EntityContainer<DefaultUserProfile> DefaultUserProfiles { get; set; }

        EntityContainer<DrawingAnnotation> DrawingAnnotations { get; set; }

        
        EntityContainer<Drawing> Drawings { get; }

        EntityContainer<Form> Forms { get; }

        /// <summary>
        /// IsDropped, IsFirstSyncCompleted and IsRestored are read-only through this interface,
        /// whereas any caller holding it can set IsRestoring, IsServerSyncing and IsSyncing.
        /// </summary>
        bool IsDropped { get; }

        bool IsFirstSyncCompleted { get; }

        bool IsRestored { get; }

        bool IsRestoring { get; set; }

        bool IsServerSyncing { get; set; }

        bool IsSyncing { get; set; }

        string LogNamespace { get; }
        string DataStoreKey { get; }

        EntityContainer<Memo> Memos { get; set; }

        bool NoTransactionsOnServer { get; set; }

        /// <summary>
        /// A lock only serializes code that locks this same instance, so every caller coordinating
        /// with the container must lock on this property.
        /// </summary>
        object _entityLock { get; }

        EntityContainer<OrganisationList> OrganisationLists { get; set; }

        EntityContainer<Organisation> Organisations { get; set; }

        EntityContainer<ProjectList> ProjectLists { get; set; }

        EntityContainer<ProjectMember> ProjectMembers { get; set; }

        EntityContainer<Project> Projects { get; set; }

        EntityContainer<ProjectUserProfile> ProjectUserProfiles { get; set; }

        EntityContainer<PunchList> PunchLists { get; set; }

        IServerApi ServerApi { get; }

        
        EntityContainer<StandardProjectList> StandardProjectLists { get; set; }

        
        string StatusMessage { get; set; }

        EntityContainer<Template> Templates { get; set; }

        /// <summary>
        /// Both dictionaries are ConcurrentDictionary instances keyed by int, so single operations
        /// may run from several threads, but a check followed by an update is not one atomic step.
        /// </summary>
        ConcurrentDictionary<int, DbTransaction> Transactions { get; }

        ConcurrentDictionary<int, UnsubmittedTransaction> UnsubmittedTransactions { get; }
        
        EntityContainer<UserDrawingEvent> UserDrawingEvents { get; set; }

        EntityContainer<User> Users { get; set; }

        EntityContainer<WorkBreakdownStructureItem> WorkBreakdownStructureItems { get; set; }

        event EventHandler<Transaction> ApplyingTransaction;

        void ApplyJObjectToModel(Transaction transaction, JToken jToken, object model);

        bool CheckAttachment(File file);

        bool CheckDrawing(Drawing drawing);
        
        bool CheckBaseFormPdf(IFormBase formBase);

        bool CheckFormPdf(Form form);

        bool CheckMemoPdf(Memo memo);

        bool CheckActionPdf(ApeAction action);

        bool CheckPunchList(PunchList punchList);

        bool CheckThumbnail(File file);

        List<EntityRoot> CommitTransaction(User user, UnsubmittedTransaction unsubmittedTransaction);

        /// <summary>
        /// The return type is nested in the concrete StateContainerBase, so this interface depends
        /// on that class.
        /// </summary>
        List<StateContainerBase.ComparePropsTrace> CompareProps<T>(T old, T @new) where T : Entity;

        IObservable<Transaction> CreateApplyingTransactionObservable();

        DbAttachmentReference CreateDbAttachmentReference();

        /// <summary>
        /// There are two overloads: this one takes the entity's container, and the next one takes
        /// an existing entity instead.
        /// </summary>
        UnsubmittedTransaction CreateTransaction<T>(TransactionType transactionType, EntityContainer<T> container,
            T entity) where T : EntityRoot;

        UnsubmittedTransaction CreateTransaction<T>(TransactionType transactionType, T existing, T entity)
            where T : EntityRoot;

        System.Threading.Tasks.Task Drop();

        System.Threading.Tasks.Task DropPersistedEntities();

        IEnumerable<Attachment> FindAttachments(Entity entity);

        T FindEntityForEntityReference<T>(EntityContainer<T> container, EntityReference entityReference)
            where T : EntityRoot;

        IEnumerable<Tuple<Entity, File>> FindFiles(Entity entity);

        byte[] GetPdf(IFormBase form);

        List<ApeAction> GetActions();

        byte[] GetActionPdf(ApeAction action);

        byte[] GetAttachment(File file);

        List<Company> GetCompanies();

        byte[] GetDrawing(Drawing drawing);

        List<DrawingAnnotation> GetDrawingAnnotations();

        List<Drawing> GetDrawings();

        byte[] GetFormPdf(Form form);

        List<Form> GetForms();

        byte[] GetMemoPdf(Memo memo);

        List<Memo> GetMemos();

        int GetNextId();

        List<OrganisationList> GetOrganisationLists();

        List<Organisation> GetOrganisations();

        List<ProjectList> GetProjectLists();

        List<ProjectMember> GetProjectMembers();

        List<Tuple<ProjectMember, User>> GetProjectMembersForProject(int? projectId);

        List<Project> GetProjects();

        byte[] GetPunchList(PunchList punchList);

        List<PunchList> GetPunchLists();

        List<StandardProjectList> GetStandardProjectLists();

        List<Template> GetTemplates();

        byte[] GetThumbnail(Model.File file);

        List<DbTransaction> GetTransactions();

        List<UnsubmittedTransaction> GetUnsubmittedTransactions(List<int> unsubmittedTransactionIds);

        /// <summary>
        /// Takes the same id list as GetUnsubmittedTransactions and returns a single ErrorResponse
        /// for the whole list, not one per transaction.
        /// </summary>
        ErrorResponse GetUnsubmittedTransactionsErrorResponse(List<int> unsubmittedTransactionIds);

        List<UserDrawingEvent> GetUserDrawingEvents();

        List<User> GetUsers();

        List<WorkBreakdownStructureItem> GetWorkBreakdownStructureItems();

        /// <summary>
        /// Discard takes the non-generic IEntityContainer and no transaction type; Duplicate takes
        /// one transaction type, and Overwrite takes two, a new type and an update type.
        /// </summary>
        void HandleSyncConflictWithDiscard<T>(User user, IEntityContainer entityContainer, T entity)
            where T : EntityRoot;

        void HandleSyncConflictWithDuplicate<T>(User user, TransactionType newTransactionType, EntityContainer<T> entityContainer, T entity) where T : EntityRoot;

        void HandleSyncConflictWithOverwrite<T>(User user, TransactionType newTransactionType, TransactionType updateTransactionType, EntityContainer<T> entityContainer, T entity) where T : EntityRoot;

        /// <summary>
        /// No CallerMemberName attribute is applied here, so a call through this interface without
        /// an argument passes null, which INotifyPropertyChanged listeners conventionally read as
        /// all properties changed.
        /// </summary>
        void OnPropertyChanged(string propertyName = null);

        void RegisterTransactionObserver(ITransactionObserver transactionObserver);

        System.Threading.Tasks.Task RemoveDrawing(Drawing drawing);

        System.Threading.Tasks.Task RemoveFormPdf(Form form);

        System.Threading.Tasks.Task RemovePunchList(PunchList punchList);

        void RemoveUnsubmittedTransactions(List<UnsubmittedTransaction> unsubmittedTransactions);

        void Reset(IServerApi serverApi);

        /// <summary>
        /// Returns Task&lt;bool&gt;, unlike the other Save methods, which return a plain Task.
        /// </summary>
        System.Threading.Tasks.Task<bool> SaveAttachment(File file, byte[] data);

        System.Threading.Tasks.Task SaveDrawing(Drawing drawing, byte[] data);

        System.Threading.Tasks.Task SaveFormPdf(Form form, byte[] data);

        System.Threading.Tasks.Task SaveMemoPdf(Memo memo, byte[] data);

        System.Threading.Tasks.Task SaveThumbnail(File file, byte[] data);

        void Synchronize();

        IEntityContainer TryFindEntityContainerForTransaction(Transaction transaction);

        Tuple<IEntityContainer, EntityRoot> TryFindEntityForTransaction(Transaction transaction);

        /// <summary>
        /// Returns void rather than a Task, so any waiting it does blocks the calling thread.
        /// </summary>
        void WaitForRestore();

        // Core State Metadata management
        T GetMetadata<T>(string key);
        /// <summary>
        /// Generic over T, unlike the string-only metadata pair on
        /// IStateContainerPersistenceAdapter.
        /// </summary>
        void SetMetadata<T>(string key, T value);
    }
}
