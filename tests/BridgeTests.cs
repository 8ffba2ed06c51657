/*
 * Each test builds an MPPFile from an anonymous object, wraps it in the private App, and sends a
 * JSON message inside a bridge URL. Replies are parsed into a JObject. For GetAnswer, Answer
 * unescapes the returned HTML and Items reduces it to the text of its list entries. Schedule
 * places every date relative to today, so each list placeholder picks a fixed subset of tasks or
 * resources whatever day the tests run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GarnoRen.src;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Velvario.MPPPCL.Mpp;
using Xunit;

// ErixLocalBridge is static: Setup swaps the app for each test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarnoRen.Tests
{
    public class BridgeTests
    {
        /// <summary>
        /// Used both as RiskManagement.RiskFieldId and as the key in a task's Fields. The JObject
        /// key is its decimal text so that it deserializes into the Dictionary&lt;int, object&gt;.
        /// </summary>
        private const int RiskField = 188743731;

        /// <summary>
        /// Counts any non-null email as signed in, so an empty string would still be signed in
        /// here, unlike ConsoleApp.
        /// </summary>
        private class App : ILocalApp
        {
            public App(MPPFile mppFile, string email = null)
            {
                CurrentMppFile = mppFile;
                UpsEmail = email;
            }

            public bool IsSignedIn => UpsEmail != null;

            public string UpsEmail { get; }

            public MPPFile CurrentMppFile { get; }
        }

        /// <summary>
        /// MPPFile only reads from a path, so the project goes through a temporary file. The file
        /// can be deleted right after the constructor because the constructor has already read it
        /// and linked assignments to tasks and resources.
        /// </summary>
        private static MPPFile Load(object project)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, JsonConvert.SerializeObject(project));
            var mppFile = new MPPFile(path);
            File.Delete(path);
            return mppFile;
        }

        /// <summary>
        /// Prepends the summary task with UniqueID 0, which ProjectTask looks up with First and so
        /// needs. Tasks() with no arguments gives a project holding only that summary task, which
        /// ProjectIsOpenedOnlyWithTasks expects to count as not opened.
        /// </summary>
        private static MPPFile Tasks(params object[] tasks)
        {
            return Load(new { Tasks = new object[] { new { UniqueID = 0, Name = "Project", Summary = true } }.Concat(tasks) });
        }

        /// <summary>
        /// Offsets from today keep Task.Status results such as Late and FutureTask the same on any
        /// run date.
        /// </summary>
        private static DateTime Day(int offset)
        {
            return DateTime.Today.AddDays(offset);
        }

        /// <summary>
        /// Setup runs before every message so the reply reflects the app passed in. The message is
        /// URL-escaped after the prefix, and a null reply stays null instead of being parsed.
        /// </summary>
        private static JObject Send(ILocalApp app, string message)
        {
            ErixLocalBridge.Setup(app);
            var reply = ErixLocalBridge.HandleMessageFromErix("http://localhost" + ErixLocalBridge.LocalBridgeUrlPrefix + Uri.EscapeDataString(message));
            return reply == null ? null : JObject.Parse(reply.ToJson());
        }

        /// <summary>
        /// Flags come back as the strings "true" or "false" in Value, not as JSON booleans.
        /// </summary>
        private static string Flag(ILocalApp app, string name)
        {
            return (string)Send(app, "{\"Name\":\"" + name + "\",\"Id\":\"1\"}")["Value"];
        }

        /// <summary>
        /// Building the message with JsonConvert escapes any quotes or backslashes in the template.
        /// The reply's Answer field arrives URL-escaped and is unescaped here.
        /// </summary>
        private static string Answer(ILocalApp app, string template)
        {
            return Uri.UnescapeDataString((string)Send(app, JsonConvert.SerializeObject(new { Name = "GetAnswer", Id = "1", Answer = template }))["Answer"]);
        }

        /// <summary>
        /// The non-greedy match takes each list entry's inner text in order. Markup inside an entry
        /// is kept, and an answer with no entries gives an empty string.
        /// </summary>
        private static string Items(string html)
        {
            return string.Join(", ", Regex.Matches(html, "<li>(.*?)</li>").Cast<Match>().Select(match => match.Groups[1].Value));
        }

        /// <summary>
        /// One project for every list: each task passes one filter and fails its neighbours'.
        /// </summary>
        private static MPPFile Schedule()
        {
            // The Sunday that starts the coming week, as NextWeekTasks counts it.
            var sunday = Day((7 - (int)DateTime.Today.DayOfWeek) % 7);
            // Worked through Task.Status: Build is 50% of 18 days, so complete through day -11,
            // which is before today and so Late. Setup is 0%, so complete through its start at day
            // -3, also Late. Review is 85% of 30 days, through day 15.5, so on schedule. Phase is
            // 40% of 90 days, through day 6. If today is Wednesday, sunday is 4 days ahead; on a
            // Sunday it is today itself, since (7 - 0) % 7 is 0. Task 8 and resource 5 have no
            // name, so IsNull holds and neither appears in any expected list.
            return Load(new
            {
                CurrencySettings = new { CurrencyCode = "USD", CurrencySymbol = "$" },
                RiskManagement = new { Enabled = true, RiskFieldId = RiskField },
                Tasks = new object[]
                {
                    new { UniqueID = 0, Name = "Project", Summary = true, Critical = true, Start = Day(-40), Finish = Day(60) },
                    new { UniqueID = 1, Name = "Phase", OutlineLevel = 1, Summary = true, Critical = true, Start = Day(-30), Finish = Day(60), PercentComplete = 40, Cost = 3000, Fields = new JObject { [RiskField.ToString()] = "High" } },
                    new { UniqueID = 2, Name = "Build", OutlineLevel = 2, Critical = true, Start = Day(-20), Finish = Day(-2), PercentComplete = 50, Work = 80, Cost = 1000, Fields = new JObject { [RiskField.ToString()] = "High" } },
                    new { UniqueID = 3, Name = "Test", OutlineLevel = 2, Start = Day(-40), Finish = Day(-35), PercentComplete = 100, Work = 40, Cost = 900, Fields = new JObject { [RiskField.ToString()] = "Medium" } },
                    new { UniqueID = 4, Name = "Launch", OutlineLevel = 1, Milestone = true, Start = Day(30), Finish = Day(30) },
                    new { UniqueID = 5, Name = "Setup", OutlineLevel = 2, IsManual = true, Start = Day(-3), Finish = Day(20), Work = 8 },
                    new { UniqueID = 6, Name = "Review", OutlineLevel = 2, Start = Day(-10), Finish = Day(20), PercentComplete = 85, Work = 16, Cost = 50 },
                    new { UniqueID = 7, Name = "Sprint", OutlineLevel = 1, Start = sunday.AddDays(1), Finish = sunday.AddDays(3) },
                    new { UniqueID = 8, OutlineLevel = 1, Start = Day(-5), Finish = sunday.AddDays(2), Milestone = true },
                },
                Resources = new object[]
                {
                    new { ID = 2, Name = "Bob", Type = "WORK" },
                    new { ID = 1, Name = "Ann", Type = "WORK", EmailAddress = "ann@example.com" },
                    new { ID = 4, Name = "Travel", Type = "COST" },
                    new { ID = 3, Name = "Steel", Type = "MATERIAL" },
                    new { ID = 5, Type = "WORK" },
                },
                Assignments = new object[]
                {
                    new { TaskUniqueID = 2, ResourceID = 1, Units = 100, Work = 40 },
                    new { TaskUniqueID = 6, ResourceID = 1, Units = 100, Work = 16 },
                    new { TaskUniqueID = 2, ResourceID = 2, Units = 50, Work = 40 },
                    new { TaskUniqueID = 3, ResourceID = 2, Units = 100, Work = 40 },
                },
            });
        }

        /// <summary>
        /// These messages are sent unescaped, unlike Send. A null reply is expected for an unknown
        /// Name, for a path with no scheme and host, and for truncated JSON.
        /// </summary>
        [Fact]
        public void BridgeUrlsAreToldApartAndBadOnesGiveNull()
        {
            Assert.True(ErixLocalBridge.IsLocalBridgeUrl("http://localhost/Erix/Local/{}"));
            Assert.False(ErixLocalBridge.IsLocalBridgeUrl("http://localhost/Erix/{}"));

            ErixLocalBridge.Setup(new App(null));
            Assert.Null(ErixLocalBridge.HandleMessageFromErix("http://localhost/Erix/Local/{\"Name\":\"Nope\",\"Id\":\"1\"}"));
            Assert.Null(ErixLocalBridge.HandleMessageFromErix("/Erix/Local/{\"Name\":\"IsSignedIn\",\"Id\":\"1\"}"));
            Assert.Null(ErixLocalBridge.HandleMessageFromErix("http://localhost/Erix/Local/{\"Name\":"));
        }

        /// <summary>
        /// The first assertion checks the whole reply: the Id is echoed, Value is a string, and
        /// there are no other properties. It also shows HasProjectInfoSupport answers true even
        /// with no file. riskOn has no tasks at all, so the risk flag depends only on
        /// RiskManagement.
        /// </summary>
        [Fact]
        public void FlagsFollowTheAppAndTheFile()
        {
            var riskOn = Load(new { RiskManagement = new { Enabled = true } });
            Assert.Equal("{\"Id\":\"1\",\"Value\":\"true\"}", Send(new App(null), "{\"Name\":\"HasProjectInfoSupport\",\"Id\":\"1\"}").ToString(Formatting.None));
            Assert.Equal("true", Flag(new App(null, "ann@example.com"), "IsSignedIn"));
            Assert.Equal("false", Flag(new App(null), "IsSignedIn"));
            Assert.Equal("true", Flag(new App(riskOn), "IsRiskManagementEnabled"));
            Assert.Equal("false", Flag(new App(Tasks()), "IsRiskManagementEnabled"));
        }

        /// <summary>
        /// A file holding only the UniqueID 0 summary task still counts as not opened; one more
        /// task is enough to make it opened.
        /// </summary>
        [Fact]
        public void ProjectIsOpenedOnlyWithTasks()
        {
            Assert.Equal("false", Flag(new App(null), "IsProjectOpened"));
            Assert.Equal("false", Flag(new App(Tasks()), "IsProjectOpened"));
            Assert.Equal("true", Flag(new App(Tasks(new { UniqueID = 1, Name = "Build" })), "IsProjectOpened"));
        }

        /// <summary>
        /// Fixed dates here, formatted with the file's own DateFormat. Costs use the symbol and N2
        /// with invariant culture, so 1500.5 gives "€1,500.50". Getting "Euro" depends on
        /// getCurrencyName finding EUR among the specific cultures' regions.
        /// </summary>
        [Fact]
        public void ProjectFiguresFillOneTemplate()
        {
            var project = Load(new
            {
                ProjectHeader = new { StartDate = new DateTime(2026, 3, 2), FinishDate = new DateTime(2026, 4, 24), DateFormat = "dd.MM.yyyy" },
                CurrencySettings = new { CurrencyCode = "EUR", CurrencySymbol = "€" },
                Tasks = new[] { new { UniqueID = 0, Name = "Project", Duration = 40, PercentComplete = 25, ActualCost = 1500.5, RemainingCost = 4500, ActualWork = 80, RemainingWork = 240, ActualDuration = 10, RemainingDuration = 30 } },
            });
            Assert.Equal(
                "02.03.2026-24.04.2026 40 days 25% Euro (€) €1,500.50 €4,500.00 80 hrs 240 hrs 10 days 30 days",
                Answer(new App(project), "###PROJECT_START_DATE###-###PROJECT_FINISH_DATE### ###PROJECT_DURATION### ###PROJECT_PERCENT_COMPLETE### ###PROJECT_CURRENCY### ###PROJECT_ACTUAL_COST### ###PROJECT_REMAINING_COST### ###PROJECT_ACTUAL_WORK### ###PROJECT_REMAINING_WORK### ###PROJECT_ACTUAL_DURATION### ###PROJECT_REMAINING_DURATION###"));
        }

        /// <summary>
        /// Expectations from Schedule: summaries Project and Phase are critical, yet only Build is
        /// listed. Task 8 is a milestone but has no name, so only Launch is listed. The email
        /// differs from Ann's only in case and still picks her tasks. Phase's cost of 3000 is left
        /// out of the cost list. Setup has no assignments, yet only Launch and Sprint are expected
        /// as unassigned.
        /// </summary>
        [Theory]
        [InlineData("###LATE_TASKS_LIST###", "Build, Setup")]
        [InlineData("###MILESTONE_TASKS_LIST###", "Launch")]
        [InlineData("###CRITICAL_TASKS_LIST###", "Build")]
        [InlineData("###MANUAL_TASKS_LIST###", "Setup")]
        [InlineData("###COMPLETED_TASKS_LIST###", "Test")]
        [InlineData("###HIGHESTCOST_TASKS_LIST###", "$1,000.00 - Build, $900.00 - Test, $50.00 - Review")]
        [InlineData("###HIGHRISK_TASKS_LIST###", "Phase, Build")]
        [InlineData("###MORETHAN1RES_TASKS_LIST###", "Build")]
        [InlineData("###MY_TASKS_LIST###", "Build, Review")]
        [InlineData("###NEARLYCOMPLETED_TASKS_LIST###", "Review")]
        [InlineData("###NEXTWEEK_TASKS_LIST###", "Sprint")]
        [InlineData("###NOTSTARTEDONTIME_TASKS_LIST###", "Setup")]
        [InlineData("###TOP_LEVEL1_TASKS_LIST###", "Phase, Launch, Sprint")]
        [InlineData("###UNASSIGNED_TASKS_LIST###", "Launch, Sprint")]
        public void TaskListsPickTheirTasks(string placeholder, string expected)
        {
            Assert.Equal(expected, Items(Answer(new App(Schedule(), "ANN@example.com"), placeholder)));
        }

        /// <summary>
        /// Work sums are Ann 40 + 16 = 56 and Bob 40 + 40 = 80. Through Peak, when Review starts at
        /// day -10, Build (-20 to -2) is still running, so Ann reaches 100 + 100 = 200, above her
        /// MaxUnits of 100. Bob peaks at 100, since Test ends at -35 before Build starts at -20, so
        /// he is not overallocated.
        /// </summary>
        [Theory]
        [InlineData("###ALL_RESOURCES_LIST###", "Ann, Bob, Steel, Travel")]
        [InlineData("###WORK_RESOURCES_LIST###", "Ann, Bob")]
        [InlineData("###MATERIAL_RESOURCES_LIST###", "Steel")]
        [InlineData("###COST_RESOURCES_LIST###", "Travel")]
        [InlineData("###MOSTASSIGNED_RESOURCES_LIST###", "80 hrs - Bob, 56 hrs - Ann")]
        [InlineData("###OVERALLOCATED_RESOURCES_LIST###", "Ann")]
        public void ResourceListsPickTheirResources(string placeholder, string expected)
        {
            Assert.Equal(expected, Items(Answer(new App(Schedule()), placeholder)));
        }

        /// <summary>
        /// Besides the HTML list, the answer embeds the items as JSON inside a JSON.parse('...')
        /// script. The cost item shows no currency symbol because this file sets none.
        /// </summary>
        [Theory]
        [InlineData("###ALL_RESOURCES_LIST###", "C:&bsol;Ann")]
        [InlineData("###MOSTASSIGNED_RESOURCES_LIST###", "8 hrs - C:&bsol;Ann")]
        [InlineData("###HIGHESTCOST_TASKS_LIST###", "5.00 - C:&bsol;new")]
        public void BackslashesSurviveTheListScript(string placeholder, string expected)
        {
            var answer = Answer(new App(Load(new
            {
                Tasks = new object[] { new { UniqueID = 0, Name = "Project", Summary = true }, new { UniqueID = 1, Name = "C:\\new", Cost = 5 } },
                Resources = new[] { new { ID = 1, Name = "C:\\Ann", Type = "WORK" } },
                Assignments = new[] { new { TaskUniqueID = 1, ResourceID = 1, Units = 100, Work = 8 } },
            })), placeholder);
            // The browser reads the single-quoted literal as a JavaScript string, then as JSON.
            var script = Regex.Unescape(Regex.Match(answer, "JSON\\.parse\\('(.*?)'\\)").Groups[1].Value);
            Assert.Equal(expected, string.Join(", ", JObject.Parse(script)["Items"].Values<string>()));
        }

        /// <summary>
        /// A single unknown placeholder replaces the whole answer, including the parts that would
        /// have filled correctly.
        /// </summary>
        [Fact]
        public void UnsupportedPlaceholderSwapsTheWholeAnswer()
        {
            Assert.Equal(new GarnoRen.src.Exceptions.NotAvailableInCurrentAppVersionException().GetHtmlAnswer(), Answer(new App(Schedule()), "###PROJECT_START_DATE### ###NOPE###"));
        }

        /// <summary>
        /// An unknown email keeps the template and puts a message paragraph where the list would
        /// go. Having no sign-in at all replaces the whole answer instead.
        /// </summary>
        [Fact]
        public void MyTasksNeedASignInAndTasksOfTheUser()
        {
            Assert.Equal(new GarnoRen.src.Exceptions.NotSignedInException().GetHtmlAnswer(), Answer(new App(Schedule()), "Yours: ###MY_TASKS_LIST###"));
            Assert.Equal("Yours: <p>No tasks found for resource with email 'eve@example.com'!</p>", Answer(new App(Schedule(), "eve@example.com"), "Yours: ###MY_TASKS_LIST###"));
        }

        /// <summary>
        /// Tasks() leaves RiskManagement at its defaults, Enabled false and RiskFieldId -1, so a
        /// "High" value alone is not enough.
        /// </summary>
        [Fact]
        public void HighRiskTasksNeedRiskManagement()
        {
            Assert.Equal(new GarnoRen.src.Exceptions.RiskManagementRequiredException().GetHtmlAnswer(), Answer(new App(Tasks(new { UniqueID = 1, Name = "Build", Fields = new JObject { [RiskField.ToString()] = "High" } })), "###HIGHRISK_TASKS_LIST###"));
        }

        /// <summary>
        /// Six top-level tasks exceed the page of five, so T6 appears only in the data for the next
        /// page, whose JSON array ends with it.
        /// </summary>
        [Fact]
        public void LongListShowsFiveAndOffersTheNext()
        {
            var answer = Answer(new App(Tasks(Enumerable.Range(1, 6).Select(id => new { UniqueID = id, Name = "T" + id, OutlineLevel = 1 }).ToArray())), "###TOP_LEVEL1_TASKS_LIST###");
            Assert.Equal("T1, T2, T3, T4, T5", Items(answer));
            Assert.Contains("\"T6\"]", answer);
            Assert.Contains(">next</span> to receive the following tasks.", answer);
        }

        /// <summary>
        /// With no file, GetAnswer gives a generic error paragraph instead of an exception answer,
        /// while still echoing the message's Id.
        /// </summary>
        [Fact]
        public void NoOpenProjectGivesTheErrorAndEchoesTheId()
        {
            var reply = Send(new App(null), "{\"Name\":\"GetAnswer\",\"Id\":\"7\",\"Answer\":\"###PROJECT_START_DATE###\"}");
            Assert.Equal("7", (string)reply["Id"]);
            Assert.Equal("<p>There was an error while processing your request!</p>", Uri.UnescapeDataString((string)reply["Answer"]));
        }
    }
}
