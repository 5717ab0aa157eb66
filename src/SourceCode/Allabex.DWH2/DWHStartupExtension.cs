/*
 * Startup extension for the DWH2 module, registered both as a startup extension and as a DB-driven
 * one. InitModule loads the module assemblies and registers their resources, binders, views, tasks
 * and presenters. It then starts database event processing and the expression engine, and creates
 * a workspace for the current connection settings. ExecQuery and LoadSchema are the engine's
 * callbacks and route work to that connection. OnMainMenuOpened opens the business-period
 * presenter when a main data source exists. OnApplicationExit releases the event processor and the
 * workspace set up in InitModule.
 */
using System;
using System.Linq;
using System.Reflection;

using Mono.Addins;

using Allabex.Core;
using Allabex.Core.Addins.Extensions;
using Allabex.Core.DomainControllers.Abstract.Presenters;
using Allabex.Core.DomainControllers.ObjectsMonitor;
using Allabex.Core.DomainControllers.Presenters;
using Allabex.Core.Reflection;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Tasks;
using Allabex.Core.Views;
using Allabex.Core.WinViews.Abstract.BaseControls;
using Allabex.Core.WinViews.Localizers;
using Allabex.DWH2.DataRepository;
using Allabex.DWH2.DomainControllers;
using Allabex.DWH2.DomainControllers.Presenters;
using Allabex.DWH2.DomainControllers.Subcomplex;
using Allabex.DWH2.DomainModels;
using Allabex.DWH2.DomainObjects.Managers;
using Allabex.DWH2.Dynamic.Core.Evaluation;
using Allabex.DWH2.Dynamic.Core.Evaluation.Args;
using Allabex.DWH2.Dynamic.Core.Evaluation.Manager;
using Allabex.DWH2.WinViews.RDL;
using Allabex.Meta.DomainControllers.Presenters;
using Allabex.Meta.DomainControllers.Tasks;
using Allabex.Meta.DomainObjects.OutcomeIdentifiers;

using Microsoft.Win32;

namespace Allabex.DWH2.Addin
{
	[Extension(typeof(IStartupExtension))]
	[Extension(typeof(IDbDrivenExtension))]
	public class DWHStartupExtension : DbDrivenStartupExtension
	{
		public override void InitModule()
		{
			// The controller assembly is loaded by name because its tasks and presenters are
			// registered from it below.
			var controllerAssembly = Assembly.Load("Allabex.DWH2.DomainControllers");

			//подгружаем сборку конвертеров
			var viewsAssembly = Assembly.Load("Allabex.DWH2.Views");
			var winViewsAssembly = Assembly.Load("Allabex.DWH2.WinViews");

			// Добавляем сборки конвертеров 
			ResourceProvider.AddResourceAssembly(new[]
			{
				ReflectionHelper.GetAssembly("Allabex.DWH2.Resources"),
				ReflectionHelper.GetAssembly("Allabex.DWH2.DomainObjects"),
				ReflectionHelper.GetAssembly("Allabex.DWH2.WinViews")
			});

			//регистрируем binder'ы
			ControlTraverser.RegisterStandardBinders();
			ControlTraverser.RegisterStandardContainers();

			//регистрируем  View
			ViewProvider.RegisterViews(winViewsAssembly);

			TaskProvider.RegisterTasks(controllerAssembly);

			PresenterProvider.UnsafeRegisterPresenters(controllerAssembly);

			// Event processing is started here and disposed in OnApplicationExit.
			DbEventProcessor.Init();

			// Инициализация DynamicLibrary
			ExpressionManager.Initialize<EvaluationManager>(ApplicationContext.Current.ConnectionSettings,
				ExecQuery, LoadSchema);

			ReportingStyleManager.ApplyPalette();

			// The workspace is created for the current connection settings, and OnApplicationExit
			// removes it using the same settings.
			DwhWorkSpace.Create(ApplicationContext.Current.ConnectionSettings);

			try
			{
				// Swaps the add-in DLL file name in this assembly's location for the executable's
				// name and stores the result under the current user's registry key. Any exception
				// is swallowed, so startup continues.
				var path =
					Assembly.GetExecutingAssembly().Location.Replace("Allabex.DWH2.Addin.dll", "Allabex.DWH2.exe");
				var currentUser = Registry.CurrentUser.CreateSubKey(@"Software\AllaBex\RenvaRel");
				currentUser.SetValue("Path", path);
			}
			catch (Exception)
			{
			}

			SubcomlexManager.InitializeComplexSettings();

			Localizer<GridLocalizer>.Instance.Localize();
			Localizer<SupportDialogsLocalizer>.Instance.Localize();

			// ProjectSmartTypeManager is loaded only when not connected to the master database.
			// OnMainMenuOpened later reads its IsBks flag.
			if (!ApplicationContext.Current.ConnectionSettings.IsMasterDatabase)
				ProjectSmartTypeManager.Load();
			
		}
		
		public override void OnMainMenuOpened()
		{
			// Nothing opens unless some data source is marked main. The budgets presenter opens in
			// addition only when IsBks is set.
			if (DataSources.Any(x=> x.IsMain))
			{
				var presenter = DomainProvider.ResolvePresenter<BusinessPeriodPresenter>(null, new BusinessPeriodIdentifier(true));
				presenter.BeginOpen(null, null);

				if (ProjectSmartTypeManager.IsBks)
				{
					var budgetPresenter = DomainProvider.ResolvePresenter<BudgetsPresenter>(null, null, null);
					budgetPresenter.BeginOpen(null, null);
				}
			}
		}

		public override void OnApplicationExit()
		{
			DbEventProcessor.Dispose();
			DwhWorkSpace.Remove(ApplicationContext.Current.ConnectionSettings);

			// Base exit handling runs after the module's own cleanup.
			base.OnApplicationExit();
		}

		//Вычисляемые показатели
		private void ExecQuery(QueryExecuteArgs args)
		{
			// Callback passed to ExpressionManager.Initialize; it executes expression queries
			// against the current connection settings.
			DynamicProvider.ExecuteExpressionQuery(args, ApplicationContext.Current.ConnectionSettings);
		}

		private void LoadSchema(SchemaLoadArgs args)
		{
			EntityGenerateModel.LoadSchema(ApplicationContext.Current.ConnectionSettings, args);
		}

		public override void OnNavigatorOpening()
		{
			// The navigator instance is cast with "as", so the argument is null unless it
			// implements IObjectMonitor.
			DocumentsMonitorTasks.RegisterSubscriber(NavigatorPresenter.GetInstance() as IObjectMonitor);
		}

	}
}
