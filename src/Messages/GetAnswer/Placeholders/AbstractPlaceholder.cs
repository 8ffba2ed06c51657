/*
 * Base classes for placeholder tokens. AbstractPlaceholder.Handle swaps every occurrence of the
 * token for GetValue's text; the scalar bases turn a project date, duration, cost, percentage or
 * work value into text with ToString, while the list bases build an HTML fragment that shows the
 * first five items and embeds the full list as a JSON script variable for paging. Subclasses
 * supply the token and the data and may override the item formatter.
 */
using System.Linq;
using System.Net;
using System.Text;
using Velvario.MPPPCL.Mpp;
using GarnoRen.src.Exceptions;
using Newtonsoft.Json;

namespace GarnoRen.src.Messages.GetAnswer.Placeholders
{
    public abstract class AbstractPlaceholder
    {
        public abstract string PlaceholderName { get; }

        public abstract string GetValue();

        public string Handle(string input)
        {
            // Empty input returns before GetValue, so no project data is read for it.
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            // GetValue runs once per call, and the same text replaces every occurrence of the
            // token.
            var value = GetValue();
            return input.Replace(PlaceholderName, value);
        }
    }

    public abstract class AbstractDatePlaceholder : AbstractPlaceholder
    {
        protected abstract MPPDate GetMppDate();

        public override string GetValue()
        {
            return GetFormattedDate(GetMppDate());
        }

        /// <summary>
        /// Virtual so a subclass can choose another format; the default is the date's own ToString.
        /// </summary>
        protected virtual string GetFormattedDate(MPPDate mppDate)
        {
            return mppDate.ToString();
        }
    }

    public abstract class AbstractDurationPlaceholder : AbstractPlaceholder
    {
        public abstract MPPDuration GetMppDuration();

        public override string GetValue()
        {
            return GetMppDuration().ToString();
        }
    }

    public abstract class AbstractCostPlaceholder : AbstractPlaceholder
    {
        protected abstract MPPCost GetMppCost();

        public override string GetValue()
        {
            return GetMppCost().ToString();
        }
    }

    public abstract class AbstractPercentCompletePlaceholder : AbstractPlaceholder
    {
        protected abstract MPPPercent GetMppPercentComplete();

        public override string GetValue()
        {
            return GetMppPercentComplete().ToString();
        }
    }

    public abstract class AbstractWorkPlaceholder : AbstractPlaceholder
    {
        public abstract MPPWork GetMppWork();

        public override string GetValue()
        {
            return GetMppWork().ToString();
        }
    }

    public abstract class AbstractResourceList : AbstractPlaceholder
    {
        protected abstract Resource[] GetResources();

        protected virtual string GetFormattedResource(Resource resource)
        {
            // Names are HTML-encoded because the list is inserted as raw HTML; backslashes become
            // entities so they survive the single-quoted JSON.parse string.
            return WebUtility.HtmlEncode(resource.Name)?.Replace("\\", "&bsol;");
        }

        public override string GetValue()
        {
            return GetHtmlContent(GetResources());
        }

        /// <summary>
        /// For 7 resources, five &lt;li&gt; items show, all seven go into the JSON Items with
        /// Offset 0, and the "next" hint is added; 5 or fewer get no hint; none gives plain text
        /// with no list or script.
        /// </summary>
        private string GetHtmlContent(Resource[] resources)
        {
            var sb = new StringBuilder();
            if (resources.Length == 0)
            {
                sb.Append("No resources found!");
            }
            else
            {
                // A new GUID per call keeps ids and script names distinct between lists built by
                // separate calls.
                var idAttribute = string.Format("list-{0}", System.Guid.NewGuid());
                sb.AppendFormat("<ul id=\"{0}\">", idAttribute);

                var listItems = resources.Select(r => GetFormattedResource(r)).ToArray();

                // first 5 visible items
                for (var i = 0; i < listItems.Count() && i < 5; i++)
                {
                    sb.AppendFormat("<li>{0}</li>", listItems.ElementAt(i));
                }
                sb.Append("</ul>");

                // Hyphens become underscores to form a valid script identifier, e.g. "list-<guid>"
                // gives "js_list_" followed by the GUID with underscores.
                var jsItemsArrayName = "js_" + idAttribute.Replace("-", "_");

                // serialized list id, items and offset
                var itemsArray = JsonConvert.SerializeObject(new { ListId = idAttribute, Items = listItems, Offset = 0 }, Formatting.None, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
                sb.Append("<script>var " + jsItemsArrayName + " = JSON.parse('" + itemsArray + "'); </script>");
                if (resources.Length > 5)
                {
                    // The "next" link passes the embedded list variable to ShowNextItems.
                    sb.Append("<div class=\"list-next-msg\">Type <span style=\"cursor: pointer; color: #307429;\" onclick=\"ShowNextItems(" + jsItemsArrayName + ");\">next</span> to receive the following resources.</div>");
                    var fuName = idAttribute.Replace("-", "_");
                    // This function hides every earlier "next" hint and keeps the last one; the
                    // hidden one-pixel image's onload calls it once the fragment loads, so only
                    // the newest list's hint stays visible.
                    sb.Append("<script>function " + fuName + " () {$('.list-next-msg').not(':last').hide();}</script>");
                    sb.Append("<img onload=\"" + fuName + "();\" src=\"data:image/gif;base64,R0lGODlhAQABAAAAACH5BAEKAAEALAAAAAABAAEAAAICTAEAOw==\" width=\"1\" height=\"1\" style=\"display: none;\" />");
                }
            }
            return sb.ToString();
        }
    }

    public abstract class AbstractTaskList : AbstractPlaceholder
    {
        protected abstract Task[] GetTasks();

        protected virtual string GetFormattedTask(Task task)
        {
            // HTML-encoded for the same reason as resource names; a null name stays null instead
            // of reaching Replace.
            var taskName = WebUtility.HtmlEncode(task.Name);
            if (!string.IsNullOrEmpty(taskName))
            {
                taskName = taskName.Replace("\\", "&bsol;");
            }
            return taskName;
        }

        public override string GetValue()
        {
            try
            {
                // Only NoTasksFoundForEmailException is turned into HTML here; others, such as
                // RiskManagementRequiredException, propagate to GetAnswer.Handle.
                return GetHtmlContent(GetTasks());
            }
            catch (NoTasksFoundForEmailException Ex)
            {
                return Ex.GetHtmlAnswer();
            }
        }

        /// <summary>
        /// Builds the same markup as the resource list with task wording: five visible items, the
        /// full JSON list, and the "next" hint above five.
        /// </summary>
        private string GetHtmlContent(Task[] tasks)
        {
            var sb = new StringBuilder();
            if (tasks.Length == 0)
            {
                sb.Append("No tasks found!");
            }
            else
            {
                var idAttribute = string.Format("list-{0}", System.Guid.NewGuid());
                sb.AppendFormat("<ul id=\"{0}\">", idAttribute);

                var listItems = tasks.Select(t => GetFormattedTask(t)).ToArray();

                // first 5 visible items
                for (var i = 0; i < listItems.Count() && i < 5; i++)
                {
                    sb.AppendFormat("<li>{0}</li>", listItems.ElementAt(i));
                }
                sb.Append("</ul>");

                var jsItemsArrayName = "js_" + idAttribute.Replace("-", "_");

                // serialized list id, items and offset
                var itemsArray = JsonConvert.SerializeObject(new { ListId = idAttribute, Items = listItems, Offset = 0 }, Formatting.None, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml });
                sb.Append("<script>var " + jsItemsArrayName + " = JSON.parse('" + itemsArray + "'); </script>");
                if (tasks.Length > 5)
                {
                    sb.Append("<div class=\"list-next-msg\">Type <span style=\"cursor: pointer; color: #307429;\" onclick=\"ShowNextItems(" + jsItemsArrayName + ");\">next</span> to receive the following tasks.</div>");
                    var fuName = idAttribute.Replace("-", "_");
                    sb.Append("<script>function " + fuName + " () {$('.list-next-msg').not(':last').hide();}</script>");
                    sb.Append("<img onload=\"" + fuName + "();\" src=\"data:image/gif;base64,R0lGODlhAQABAAAAACH5BAEKAAEALAAAAAABAAEAAAICTAEAOw==\" width=\"1\" height=\"1\" style=\"display: none;\" />");
                }
            }
            return sb.ToString();
        }
    }
}
