/*
 * Fills answer templates with live project data. Each placeholder object is registered once under
 * its token, such as ###LATE_TASKS_LIST###; Handle first rejects any ###...### token that has no
 * handler, then lets each handler whose token appears in the text replace it with its value.
 * Failures are turned into HTML messages in the result rather than passed on, and the result is
 * serialized as JSON with a percent-encoded Answer.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Velvario.MPPPCL.src.support.Tracking;
using GarnoRen.src.Exceptions;
using GarnoRen.src.Messages.GetAnswer.Placeholders;
using GarnoRen.src.Messages.GetAnswer.Placeholders.Project;
using GarnoRen.src.Messages.GetAnswer.Placeholders.ResourceList;
using GarnoRen.src.Messages.GetAnswer.Placeholders.TaskList;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarnoRen.src.Messages.GetAnswer
{
    public class GetAnswer : ErixMessageHandler
    {
        public override string Name { get { return "GetAnswer"; } }

        /// <summary>
        /// Holds the same keys as m_SupportedPlaceholders; the dictionary drives replacement and
        /// the set drives the unsupported-token check.
        /// </summary>
        private readonly Dictionary<string, AbstractPlaceholder> m_PlaceholderHandlers = new Dictionary<string, AbstractPlaceholder>();
        private readonly HashSet<string> m_SupportedPlaceholders = new HashSet<string>();

        public GetAnswer()
        {
            RegisterPlaceholders();
        }

        private void RegisterPlaceholders()
        {
            // project
            RegisterPlaceholderHandler(new ProjectStartDate());
            RegisterPlaceholderHandler(new ProjectFinishDate());
            RegisterPlaceholderHandler(new ProjectDuration());
            RegisterPlaceholderHandler(new ProjectPercentComplete());
            RegisterPlaceholderHandler(new ProjectCurrency());
            RegisterPlaceholderHandler(new ProjectActualCost());
            RegisterPlaceholderHandler(new ProjectActualDuration());
            RegisterPlaceholderHandler(new ProjectActualWork());
            RegisterPlaceholderHandler(new ProjectRemainingCost());
            RegisterPlaceholderHandler(new ProjectRemainingDuration());
            RegisterPlaceholderHandler(new ProjectRemainingWork());

            // task lists
            RegisterPlaceholderHandler(new LateTasks());
            RegisterPlaceholderHandler(new Milestones());
            RegisterPlaceholderHandler(new CriticalTasks());
            RegisterPlaceholderHandler(new ManualTasks());
            RegisterPlaceholderHandler(new CompletedTasks());
            RegisterPlaceholderHandler(new HighestCostTasks());
            RegisterPlaceholderHandler(new HighRiskTasks());
            RegisterPlaceholderHandler(new MoreThan1ResourceTasks());
            RegisterPlaceholderHandler(new MyTasks());
            RegisterPlaceholderHandler(new NearlyCompletedTasks());
            RegisterPlaceholderHandler(new NextWeekTasks());
            RegisterPlaceholderHandler(new NotStartedOnTimeTasks());
            RegisterPlaceholderHandler(new TopLevel1Tasks());
            RegisterPlaceholderHandler(new UnassignedTasks());

            // resource lists
            RegisterPlaceholderHandler(new AllResources());
            RegisterPlaceholderHandler(new CostResources());
            RegisterPlaceholderHandler(new MaterialResources());
            RegisterPlaceholderHandler(new WorkResources());
            RegisterPlaceholderHandler(new MostAssignedResources());
            RegisterPlaceholderHandler(new OverallocatedResources());
        }

        private void RegisterPlaceholderHandler(AbstractPlaceholder placeholderHandler)
        {
            // A second handler with the same token is ignored, so the first registration wins in
            // both collections.
            if (m_PlaceholderHandlers.ContainsKey(placeholderHandler.PlaceholderName))
            {
                return;
            }
            m_PlaceholderHandlers.Add(placeholderHandler.PlaceholderName, placeholderHandler);
            m_SupportedPlaceholders.Add(placeholderHandler.PlaceholderName);
        }

        private bool AnyUnsupportedPlaceholder(string text)
        {
            try
            {
                if (string.IsNullOrEmpty(text))
                {
                    return false;
                }

                // Matches runs of non-# characters between triple hashes; with a ten-second limit,
                // a timeout lands in the catch below and the text counts as fully supported.
                var matches = Regex.Matches(text, @"###[^#]+###", RegexOptions.None, TimeSpan.FromSeconds(10));
                foreach (Match match in matches)
                {
                    // For "See ###LATE_TASKS_LIST### and ###FOO###" the second match is not in the
                    // set, so the whole answer is rejected.
                    if (!m_SupportedPlaceholders.Contains(match.Value))
                    {
                        return true;
                    }
                }
            }
            catch (Exception Ex)
            {
                Tracking.TrackError(Ex);
            }
            return false;
        }

        public override MessageResult Handle(JObject message)
        {
            var answer = string.Empty;
            var id = string.Empty;

            try
            {
                // Only CRLF pairs are removed, not lone CR or LF. Answer is read before Id, so
                // when Answer is missing the exception leaves id empty and the error result
                // carries an empty Id.
                answer = message["Answer"].Value<string>().Replace("\r\n", ""); // remove CRLF
                id = message["Id"].Value<string>();

                if (AnyUnsupportedPlaceholder(answer))
                {
                    // Raised before any replacement, so an answer with one unknown token gets no
                    // partial substitution.
                    throw new NotAvailableInCurrentAppVersionException();
                }

                // Each handler replaces every occurrence of its token; the Contains check skips
                // handlers, and their project queries, whose token is absent.
                foreach (var keyValue in m_PlaceholderHandlers)
                {
                    if (answer.Contains(keyValue.Key))
                    {
                        answer = keyValue.Value.Handle(answer);
                    }
                }
            }
            catch (NotAvailableInCurrentAppVersionException Ex)
            {
                // These exception types each supply their own HTML; any other exception, including
                // one thrown by a placeholder, gets the generic message below.
                answer = Ex.GetHtmlAnswer();
            }
            catch (NotSignedInException Ex)
            {
                answer = Ex.GetHtmlAnswer();
            }
            catch (RiskManagementRequiredException Ex)
            {
                answer = Ex.GetHtmlAnswer();
            }
            catch (Exception)
            {
                const string errorMessage = "There was an error while processing your request!";
                answer = string.Format("<p>{0}</p>", errorMessage);
            }

            return new GetAnswerMessageResult(id, answer);
        }

        public class GetAnswerMessageResult : MessageResult
        {
            public override string Id { get { return m_Id; } }

            private string m_Id = string.Empty;
            private string m_HtmlContent;

            public GetAnswerMessageResult(string id, string htmlAnswer)
            {
                m_Id = id;
                m_HtmlContent = htmlAnswer;
            }

            public override string ToJson()
            {
                // The HTML is percent-encoded before JSON serialization, so for example "<p>"
                // travels as "%3Cp%3E" and the Answer value holds no raw quotes, brackets or
                // spaces.
                return JsonConvert.SerializeObject(new { Id = m_Id, Answer = Uri.EscapeDataString(m_HtmlContent) }, Formatting.None, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
            }
        }
    }
}
