/*
 * Maps a template id, draft or published, to the published template with the highest
 * PublishedVersion for its draft. When the cache is empty, it is filled from all active published
 * templates at once. Ids still missing are then resolved one at a time and cached, even when the
 * result is null. Creating, editing, deleting or publishing a template drops the cache.
 */
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace VelteVik.Data.Storage.Views
{
    public class LatestPublishedTemplateView : StateContainerBaseView
    {
        private ConcurrentDictionary<int, Template> _latestPublishedTemplateForDraftCache = new ConcurrentDictionary<int, Template>();

        public LatestPublishedTemplateView(StateContainerBase stateContainer) : base(stateContainer)
        {
        }

        protected override TransactionType[] ShouldResetForTransactionTypes()
        {
            return new[] { TransactionType.NEW_TEMPLATE, TransactionType.UPDATE_TEMPLATE, TransactionType.DELETE_TEMPLATE, TransactionType.PUBLISH_TEMPLATE, TransactionType.UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE };
        }

        public override object GetValue(params object[] args)
        {
            // The id must arrive as a boxed int; any other argument type or count makes the cast
            // null and the call return null.
            int? templateId = args.Length == 1 ? args[0] as int? : null;
            if (templateId == null)
            {
                return null;
            }

            if (_latestPublishedTemplateForDraftCache.Count == 0) // Just preemptively fill the cache
            {
                var publishedTemplateGroups = StateContainer.Templates.Values
                    .Where(item => item.Type == "PublishedTemplate" && item.IsActive)
                    .GroupBy(item => item.DraftTemplateId.GetValueOrDefault());

                foreach (var publishedTemplateGroup in publishedTemplateGroups)
                {
                    // Example: if draft 5 has active published templates 8 (version 1) and 9
                    // (version 2), the cache gets entries 8, 9 and 5, all pointing at template 9.
                    var mostRecent = publishedTemplateGroup.OrderByDescending(item => item.PublishedVersion).First();

                    foreach (var item in publishedTemplateGroup)
                    {
                        _latestPublishedTemplateForDraftCache[item.Id] = mostRecent;
                    }

                    _latestPublishedTemplateForDraftCache[mostRecent.DraftTemplateId.GetValueOrDefault()] = mostRecent;
                }
            }

            Template templateForCache;
            // A null stored by the slow path below also counts as a hit, so an id with no
            // published version is not searched again until a reset.
            if (_latestPublishedTemplateForDraftCache.TryGetValue(templateId.Value, out templateForCache))
            {
                return templateForCache;
            }
            else
            {
                Template template = StateContainer.Templates.GetById(templateId);
                if (template == null)
                {
                    return null;
                }

                // We always want to get the most recent PublishedTemplate, whether we're given a DraftTemplate or a PublishedTemplate
                Template draftTemplate = template.Type == "DraftTemplate" ? template : StateContainer.Templates.GetById(template.DraftTemplateId);
                if (draftTemplate == null)
                {
                    return null;
                }

                // Unlike the prefill, this does not require IsActive, so an inactive published
                // version can be returned here.
                templateForCache = StateContainer.Templates.Values
                    .Where(item => item.Type == "PublishedTemplate" && item.DraftTemplateId == draftTemplate.Id)
                    .OrderByDescending(item => item.PublishedVersion)
                    .FirstOrDefault();

                _latestPublishedTemplateForDraftCache[templateId.Value] = templateForCache;
                return templateForCache;
            }
        }

        protected override void ResetInternal()
        {
            if (_latestPublishedTemplateForDraftCache.Count > 0)
            {
                _latestPublishedTemplateForDraftCache = new ConcurrentDictionary<int, Template>();
            }
        }
    }
}
