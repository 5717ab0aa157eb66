// Stand-in for the Allabex platform, its shell Allabex.DWH2.exe and the DWH2 types that the DWH2 add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Mono.Addins;

using Allabex.Core;
using Allabex.Core.Addins;
using Allabex.Core.Addins.Extensions;
using Allabex.Core.Collections;
using Allabex.Core.DomainControllers.Abstract.Presenters;
using Allabex.Core.DomainControllers.ObjectsMonitor;
using Allabex.DWH2.Dynamic.Core.Evaluation.Args;
using Allabex.Meta.DomainModels.Extensions;

[assembly: AddinRoot("Allabex.Core", "20.2.43852")]

namespace Allabex.DWH2
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			ApplicationContext.Current = new ApplicationContext
			{
				ConnectionSettings = new ConnectionSettings
				{
					Database = args[0],
					IsMasterDatabase = args.Contains("-master"),
					ProjectSmartType = args.Contains("-bks") ? "Bks" : "Pro"
				}
			};
			PlatformAddinManager.DataSources["Allabex.DWH2.Addin"] = args.Skip(3).Where(x => !x.StartsWith("-"))
				.Select(x => new DataSource { Name = x.TrimStart('+'), IsMain = x.StartsWith("+") }).ToList();

			var dir = AppDomain.CurrentDomain.BaseDirectory;
			AddinManager.Initialize(dir, dir);
			AddinManager.Registry.Update(null);

			var modules = AddinManager.GetExtensionObjects<IStartupExtension>();
			foreach (var module in modules)
			{
				module.InitModule();
				module.OnNavigatorOpening();
				module.OnMainMenuOpened();
			}
			foreach (MetaBusinessPeriodExtension extension in AddinManager.GetExtensionObjects<IBusinessPeriodExtension>())
				extension.ChangeBusinessPeriod(DateTime.Parse(args[1]), DateTime.Parse(args[2]), DateTime.Today, true, 0,
					new SerializableDictionary<int, string>(), new SerializableDictionary<int, string>());
			foreach (var module in modules)
				module.OnApplicationExit();
		}
	}
}

namespace Allabex.Core
{
	public class ConnectionSettings
	{
		public string Database;
		public bool IsMasterDatabase;
		public string ProjectSmartType;
	}

	public class ApplicationContext
	{
		public static ApplicationContext Current;
		public ConnectionSettings ConnectionSettings;
	}

	public static class DomainProvider
	{
		public static T ResolvePresenter<T>(params object[] args) where T : new() => new T();
	}
}

namespace Allabex.Core.Addins
{
	public class DataSource
	{
		public string Name;
		public bool IsMain;
	}

	public static class PlatformAddinManager
	{
		public static readonly Dictionary<string, List<DataSource>> DataSources = new Dictionary<string, List<DataSource>>();

		public static IEnumerable<DataSource> GetDataSourcesForAssembly(Assembly assembly) =>
			DataSources.TryGetValue(assembly.GetName().Name, out var dataSources) ? dataSources : new List<DataSource>();
	}
}

namespace Allabex.Core.Addins.Extensions
{
	[TypeExtensionPoint]
	public interface IStartupExtension
	{
		void InitModule();
		void OnNavigatorOpening();
		void OnMainMenuOpened();
		void OnApplicationExit();
	}

	[TypeExtensionPoint]
	public interface IDbDrivenExtension { }

	[TypeExtensionPoint]
	public interface IBusinessPeriodExtension { }

	public abstract class DbDrivenStartupExtension : IStartupExtension, IDbDrivenExtension
	{
		public IEnumerable<DataSource> DataSources => PlatformAddinManager.GetDataSourcesForAssembly(GetType().Assembly);

		public abstract void InitModule();
		public virtual void OnNavigatorOpening() { }
		public virtual void OnMainMenuOpened() { }
		public virtual void OnApplicationExit() { }
	}
}

namespace Allabex.Core.Collections
{
	public class SerializableDictionary<TKey, TValue> { }
}

namespace Allabex.Meta.DomainModels.Extensions
{
	public abstract class MetaBusinessPeriodExtension : IBusinessPeriodExtension
	{
		public abstract bool ChangeBusinessPeriod(DateTime beginDate, DateTime endDate, DateTime currentDate,
			bool? isChangeDate, int selectedPeriod, SerializableDictionary<int, string> selectList,
			SerializableDictionary<int, string> selectListOrder);
	}
}

namespace Allabex.Meta.DomainModels
{
	public static class BusinessPeriodModel
	{
		public static void ChangeBusinessPeriod(DataSource dataSource, DateTime beginDate, DateTime endDate, params object[] args) =>
			Console.WriteLine($"Business period of {dataSource.Name}: {beginDate:yyyy-MM-dd} - {endDate:yyyy-MM-dd}");
	}
}

namespace Allabex.Core.DomainControllers.Abstract.Presenters
{
	public class Presenter
	{
		public void BeginOpen(object sender, object args) => Console.WriteLine("Opened " + GetType().Name);
	}
}

namespace Allabex.Core.DomainControllers.ObjectsMonitor
{
	public interface IObjectMonitor { }
}

namespace Allabex.Core.DomainControllers.Presenters
{
	public class NavigatorPresenter : Presenter, IObjectMonitor
	{
		public static NavigatorPresenter GetInstance() => new NavigatorPresenter();
	}

	public static class PresenterProvider
	{
		public static void UnsafeRegisterPresenters(Assembly assembly) { }
	}
}

namespace Allabex.Meta.DomainControllers.Presenters
{
	public class BusinessPeriodPresenter : Presenter { }
}

namespace Allabex.DWH2.DomainControllers.Presenters
{
	public class BudgetsPresenter : Presenter { }
}

namespace Allabex.Meta.DomainControllers.Tasks
{
	public static class DocumentsMonitorTasks
	{
		public static void RegisterSubscriber(IObjectMonitor subscriber) =>
			Console.WriteLine("Documents monitored by " + subscriber.GetType().Name);
	}
}

namespace Allabex.Meta.DomainObjects.OutcomeIdentifiers
{
	public class BusinessPeriodIdentifier
	{
		public BusinessPeriodIdentifier(bool isCurrent) { }
	}
}

namespace Allabex.Core.Reflection
{
	public static class ReflectionHelper
	{
		public static Assembly GetAssembly(string name) => Assembly.Load(name);
	}
}

namespace Allabex.Core.ResourceProvider
{
	public static class ResourceProvider
	{
		public static void AddResourceAssembly(Assembly[] assemblies) { }
	}
}

namespace Allabex.Core.Views
{
	public static class ViewProvider
	{
		public static void RegisterViews(Assembly assembly) { }
	}
}

namespace Allabex.Core.Tasks
{
	public static class TaskProvider
	{
		public static void RegisterTasks(Assembly assembly) { }
	}
}

namespace Allabex.Core.WinViews.Abstract.BaseControls
{
	public static class ControlTraverser
	{
		public static void RegisterStandardBinders() { }
		public static void RegisterStandardContainers() { }
	}
}

namespace Allabex.Core.WinViews.Localizers
{
	public class Localizer<T>
	{
		public static readonly Localizer<T> Instance = new Localizer<T>();

		public void Localize() { }
	}

	public class GridLocalizer { }

	public class SupportDialogsLocalizer { }
}

namespace Allabex.DWH2.DomainControllers
{
	public static class DbEventProcessor
	{
		public static void Init() { }
		public static void Dispose() { }
	}
}

namespace Allabex.DWH2.DomainControllers.Subcomplex
{
	public static class SubcomlexManager
	{
		public static void InitializeComplexSettings() { }
	}
}

namespace Allabex.DWH2.WinViews.RDL
{
	public static class ReportingStyleManager
	{
		public static void ApplyPalette() { }
	}
}

namespace Allabex.DWH2.DomainObjects.Managers
{
	public static class ProjectSmartTypeManager
	{
		public static bool IsBks;

		public static void Load()
		{
			var type = ApplicationContext.Current.ConnectionSettings.ProjectSmartType;
			IsBks = type == "Bks";
			Console.WriteLine("Project type " + type);
		}
	}
}

namespace Allabex.DWH2.DataRepository
{
	public static class DwhWorkSpace
	{
		public static void Create(ConnectionSettings settings) => Console.WriteLine("Workspace of " + settings.Database);
		public static void Remove(ConnectionSettings settings) => Console.WriteLine($"Workspace of {settings.Database} removed");
	}

	public static class DynamicProvider
	{
		public static void ExecuteExpressionQuery(QueryExecuteArgs args, ConnectionSettings settings) =>
			Console.WriteLine("Query on " + settings.Database);
	}
}

namespace Allabex.DWH2.DomainModels
{
	public static class EntityGenerateModel
	{
		public static void LoadSchema(ConnectionSettings settings, SchemaLoadArgs args) =>
			Console.WriteLine("Schema of " + settings.Database);
	}
}

namespace Allabex.DWH2.Dynamic.Core.Evaluation
{
	public class EvaluationManager { }
}

namespace Allabex.DWH2.Dynamic.Core.Evaluation.Args
{
	public class QueryExecuteArgs { }

	public class SchemaLoadArgs { }
}

namespace Allabex.DWH2.Dynamic.Core.Evaluation.Manager
{
	public static class ExpressionManager
	{
		// What the expression library does before it evaluates computed indicators.
		public static void Initialize<T>(ConnectionSettings settings, Action<QueryExecuteArgs> execQuery, Action<SchemaLoadArgs> loadSchema)
		{
			loadSchema(new SchemaLoadArgs());
			execQuery(new QueryExecuteArgs());
		}
	}
}
