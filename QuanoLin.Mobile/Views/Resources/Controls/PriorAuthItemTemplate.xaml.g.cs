using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using QuanoLin.Mobile.Controls;
using SymeFen.Mobile.Converters;
using FFImageLoading.Transformations;

namespace QuanoLin.Mobile.Views.Resources.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[XamlFilePath("Views/Resources/Controls/PriorAuthItemTemplate.xaml")]
	public class PriorAuthItemTemplate : ContentView
	{
		[global::System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private SvgIconButton emailButton;

		public PriorAuthItemTemplate()
		{
			InitializeComponent();
			this.emailButton.Command = new Command(() => this.EmailCommand?.Execute(this.BindingContext));
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
		private void InitializeComponent()
		{
			if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery { AssemblyName = typeof(PriorAuthItemTemplate).GetTypeInfo().Assembly.GetName(), ResourcePath = "Views/Resources/Controls/PriorAuthItemTemplate.xaml" }))
			{
				__InitComponentRuntime();
				return;
			}
			if (Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider?.Invoke(GetType()) != null)
			{
				__InitComponentRuntime();
				return;
			}
			SymeFen.Mobile.Converters.BooleanNegationConverter boolConverter = new SymeFen.Mobile.Converters.BooleanNegationConverter();
			global::Xamarin.Forms.ResourceDictionary dictionary = new global::Xamarin.Forms.ResourceDictionary();
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt1 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
			global::Xamarin.Forms.Grid gridCell = new global::Xamarin.Forms.Grid();
			global::Xamarin.Forms.ColumnDefinition column = new global::Xamarin.Forms.ColumnDefinition();
			global::Xamarin.Forms.ColumnDefinition column1 = new global::Xamarin.Forms.ColumnDefinition();
			global::Xamarin.Forms.ColumnDefinition column2 = new global::Xamarin.Forms.ColumnDefinition();
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt2 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
			global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_1 = new global::Xamarin.Forms.Xaml.BindingExtension();
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt3 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
			QuanoLin.Mobile.Controls.SvgImage drugLogo = new QuanoLin.Mobile.Controls.SvgImage();
			global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_2 = new global::Xamarin.Forms.Xaml.BindingExtension();
			global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_3 = new global::Xamarin.Forms.Xaml.BindingExtension();
			FFImageLoading.Forms.CachedImage drugImage = new FFImageLoading.Forms.CachedImage();
			global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_4 = new global::Xamarin.Forms.Xaml.BindingExtension();
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt4 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
			global::Xamarin.Forms.Label drugName = new global::Xamarin.Forms.Label();
			global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_5 = new global::Xamarin.Forms.Xaml.BindingExtension();
			global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_6 = new global::Xamarin.Forms.Xaml.BindingExtension();
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt5 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
			QuanoLin.Mobile.Controls.SvgIconButton emailButtonRef = new QuanoLin.Mobile.Controls.SvgIconButton();
			var priorAuthItemTemplate = this;
			global::Xamarin.Forms.Internals.NameScope nameScope = new global::Xamarin.Forms.Internals.NameScope();
			global::Xamarin.Forms.Internals.NameScope.SetNameScope(priorAuthItemTemplate, nameScope);
			((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("emailButton", emailButtonRef);
			if (emailButtonRef.StyleId == null)
				emailButtonRef.StyleId = "emailButton";
			this.emailButton = emailButtonRef;
			priorAuthItemTemplate.Resources = dictionary;
			dictionary.Add("not", boolConverter);
			priorAuthItemTemplate.Resources = dictionary;
			gridCell.SetValue(global::Xamarin.Forms.Grid.RowSpacingProperty, 0.0);
			gridCell.SetValue(global::Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(15, 5, 15, 5));
			__xamlStaticResourceExt1.Key = "ViewSectionColor";
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt11 = __xamlStaticResourceExt1;
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider1 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider11 = __serviceProvider1;
			global::System.Type __type1 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
			object[] __targetObject1 = new object[0 + 2];
			__targetObject1[0] = gridCell;
			__targetObject1[1] = priorAuthItemTemplate;
			global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider __targetProvider1 = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(__targetObject1, global::Xamarin.Forms.VisualElement.BackgroundColorProperty, nameScope);
			object __object11 = __targetProvider1;
			__serviceProvider11.Add(__type1, __targetProvider1);
			__serviceProvider1.Add(typeof(global::Xamarin.Forms.Xaml.IReferenceProvider), __object11);
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider2 = __serviceProvider1;
			global::System.Type __type2 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
			global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver __xmlNamespaceResolver1 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
			__xmlNamespaceResolver1.Add("", "http://xamarin.com/schemas/2014/forms");
			__xmlNamespaceResolver1.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			__xmlNamespaceResolver1.Add("prinelor", "clr-namespace:QuanoLin.Mobile.Controls");
			__xmlNamespaceResolver1.Add("converters", "clr-namespace:SymeFen.Mobile.Converters;assembly=SymeFen.Mobile.Controls");
			__xmlNamespaceResolver1.Add("forms", "clr-namespace:FFImageLoading.Forms;assembly=FFImageLoading.Forms");
			__xmlNamespaceResolver1.Add("transformations", "clr-namespace:FFImageLoading.Transformations;assembly=FFImageLoading.Transformations");
			__serviceProvider2.Add(__type2, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(__xmlNamespaceResolver1, typeof(PriorAuthItemTemplate).GetTypeInfo().Assembly));
			__serviceProvider1.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(20,9)));
			object __assignval1 = __xamlStaticResourceExt11.ProvideValue(__serviceProvider1);
			((global::Xamarin.Forms.VisualElement)gridCell).BackgroundColor = (global::Xamarin.Forms.Color)__assignval1;
			gridCell.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 48.0);
			column.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
			((global::System.Collections.Generic.ICollection<ColumnDefinition>)gridCell.GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(column);
			column1.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("*"));
			((global::System.Collections.Generic.ICollection<ColumnDefinition>)gridCell.GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(column1);
			column2.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
			((global::System.Collections.Generic.ICollection<ColumnDefinition>)gridCell.GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(column2);
			drugLogo.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
			__xamlStaticResourceExt2.Key = "not";
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt21 = __xamlStaticResourceExt2;
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider3 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider21 = __serviceProvider3;
			global::System.Type __type3 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
			object[] __targetObject2 = new object[0 + 4];
			__targetObject2[0] = __BindingExtension_1;
			__targetObject2[1] = drugLogo;
			__targetObject2[2] = gridCell;
			__targetObject2[3] = priorAuthItemTemplate;
			global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider __targetProvider2 = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(__targetObject2, typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetRuntimeProperty("Converter"), nameScope);
			object __object21 = __targetProvider2;
			__serviceProvider21.Add(__type3, __targetProvider2);
			__serviceProvider3.Add(typeof(global::Xamarin.Forms.Xaml.IReferenceProvider), __object21);
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider4 = __serviceProvider3;
			global::System.Type __type4 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
			global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver __xmlNamespaceResolver2 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
			__xmlNamespaceResolver2.Add("", "http://xamarin.com/schemas/2014/forms");
			__xmlNamespaceResolver2.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			__xmlNamespaceResolver2.Add("prinelor", "clr-namespace:QuanoLin.Mobile.Controls");
			__xmlNamespaceResolver2.Add("converters", "clr-namespace:SymeFen.Mobile.Converters;assembly=SymeFen.Mobile.Controls");
			__xmlNamespaceResolver2.Add("forms", "clr-namespace:FFImageLoading.Forms;assembly=FFImageLoading.Forms");
			__xmlNamespaceResolver2.Add("transformations", "clr-namespace:FFImageLoading.Transformations;assembly=FFImageLoading.Transformations");
			__serviceProvider4.Add(__type4, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(__xmlNamespaceResolver2, typeof(PriorAuthItemTemplate).GetTypeInfo().Assembly));
			__serviceProvider3.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(29,13)));
			object __value1 = __xamlStaticResourceExt21.ProvideValue(__serviceProvider3);
			__BindingExtension_1.Converter = (global::Xamarin.Forms.IValueConverter)__value1;
			__BindingExtension_1.Path = "IsDrugLogoAvailable";
			global::Xamarin.Forms.BindingBase __binding1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__BindingExtension_1).ProvideValue(null);
			drugLogo.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, __binding1);
			drugLogo.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 26.0);
			drugLogo.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 26.0);
			drugLogo.SetValue(CachedImage.AspectProperty, Aspect.AspectFill);
			drugLogo.SetValue(SvgImage.SvgImagePathProperty, "resource://QuanoLin.Mobile.Images.Home.drug.svg");
			__xamlStaticResourceExt3.Key = "PrimaryColor";
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt31 = __xamlStaticResourceExt3;
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider5 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider31 = __serviceProvider5;
			global::System.Type __type5 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
			object[] __targetObject3 = new object[0 + 3];
			__targetObject3[0] = drugLogo;
			__targetObject3[1] = gridCell;
			__targetObject3[2] = priorAuthItemTemplate;
			global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider __targetProvider3 = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(__targetObject3, SvgImage.FillColorProperty, nameScope);
			object __object31 = __targetProvider3;
			__serviceProvider31.Add(__type5, __targetProvider3);
			__serviceProvider5.Add(typeof(global::Xamarin.Forms.Xaml.IReferenceProvider), __object31);
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider6 = __serviceProvider5;
			global::System.Type __type6 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
			global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver __xmlNamespaceResolver3 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
			__xmlNamespaceResolver3.Add("", "http://xamarin.com/schemas/2014/forms");
			__xmlNamespaceResolver3.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			__xmlNamespaceResolver3.Add("prinelor", "clr-namespace:QuanoLin.Mobile.Controls");
			__xmlNamespaceResolver3.Add("converters", "clr-namespace:SymeFen.Mobile.Converters;assembly=SymeFen.Mobile.Controls");
			__xmlNamespaceResolver3.Add("forms", "clr-namespace:FFImageLoading.Forms;assembly=FFImageLoading.Forms");
			__xmlNamespaceResolver3.Add("transformations", "clr-namespace:FFImageLoading.Transformations;assembly=FFImageLoading.Transformations");
			__serviceProvider6.Add(__type6, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(__xmlNamespaceResolver3, typeof(PriorAuthItemTemplate).GetTypeInfo().Assembly));
			__serviceProvider5.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(34,13)));
			object __value2 = __xamlStaticResourceExt31.ProvideValue(__serviceProvider5);
			drugLogo.FillColor = (global::Xamarin.Forms.Color)__value2;
			drugLogo.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
			drugLogo.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
			((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.View>)gridCell.Children).Add(drugLogo);
			__BindingExtension_2.Path = "IsDrugLogoAvailable";
			global::Xamarin.Forms.BindingBase __binding2 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__BindingExtension_2).ProvideValue(null);
			drugImage.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, __binding2);
			drugImage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, (Int32)0);
			drugImage.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 26.0);
			drugImage.SetValue(CachedImage.AspectProperty, Aspect.AspectFill);
			__BindingExtension_3.Path = "DrugLogo";
			global::Xamarin.Forms.BindingBase __binding3 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__BindingExtension_3).ProvideValue(null);
			drugImage.SetBinding(CachedImage.SourceProperty, __binding3);
			drugImage.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
			drugImage.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
			((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.View>)gridCell.Children).Add(drugImage);
			drugName.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, (Int32)1);
			drugName.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(5, 0, 5, 0));
			__BindingExtension_4.Path = "DrugName";
			global::Xamarin.Forms.BindingBase __binding4 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__BindingExtension_4).ProvideValue(null);
			drugName.SetBinding(global::Xamarin.Forms.Label.TextProperty, __binding4);
			drugName.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, new global::Xamarin.Forms.FontSizeConverter().ConvertFromInvariantString("Medium"));
			drugName.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
			drugName.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"));
			drugName.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
			drugName.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
			__xamlStaticResourceExt4.Key = "PrimaryTextColor";
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt41 = __xamlStaticResourceExt4;
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider7 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider41 = __serviceProvider7;
			global::System.Type __type7 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
			object[] __targetObject4 = new object[0 + 3];
			__targetObject4[0] = drugName;
			__targetObject4[1] = gridCell;
			__targetObject4[2] = priorAuthItemTemplate;
			global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider __targetProvider4 = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(__targetObject4, global::Xamarin.Forms.Label.TextColorProperty, nameScope);
			object __object41 = __targetProvider4;
			__serviceProvider41.Add(__type7, __targetProvider4);
			__serviceProvider7.Add(typeof(global::Xamarin.Forms.Xaml.IReferenceProvider), __object41);
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider8 = __serviceProvider7;
			global::System.Type __type8 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
			global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver __xmlNamespaceResolver4 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
			__xmlNamespaceResolver4.Add("", "http://xamarin.com/schemas/2014/forms");
			__xmlNamespaceResolver4.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			__xmlNamespaceResolver4.Add("prinelor", "clr-namespace:QuanoLin.Mobile.Controls");
			__xmlNamespaceResolver4.Add("converters", "clr-namespace:SymeFen.Mobile.Converters;assembly=SymeFen.Mobile.Controls");
			__xmlNamespaceResolver4.Add("forms", "clr-namespace:FFImageLoading.Forms;assembly=FFImageLoading.Forms");
			__xmlNamespaceResolver4.Add("transformations", "clr-namespace:FFImageLoading.Transformations;assembly=FFImageLoading.Transformations");
			__serviceProvider8.Add(__type8, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(__xmlNamespaceResolver4, typeof(PriorAuthItemTemplate).GetTypeInfo().Assembly));
			__serviceProvider7.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(54,13)));
			object __value3 = __xamlStaticResourceExt41.ProvideValue(__serviceProvider7);
			drugName.TextColor = (global::Xamarin.Forms.Color)__value3;
			((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.View>)gridCell.Children).Add(drugName);
			emailButtonRef.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, (Int32)2);
			__BindingExtension_5.Path = "IsPrioAuthFormAvailable";
			global::Xamarin.Forms.BindingBase __binding5 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__BindingExtension_5).ProvideValue(null);
			emailButtonRef.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, __binding5);
			emailButtonRef.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 36.0);
			emailButtonRef.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 36.0);
			__BindingExtension_6.Path = "EmailIcon";
			global::Xamarin.Forms.BindingBase __binding6 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__BindingExtension_6).ProvideValue(null);
			emailButtonRef.SetBinding(SvgIconButton.SvgImagePathProperty, __binding6);
			__xamlStaticResourceExt5.Key = "PrimaryColor";
			global::Xamarin.Forms.Xaml.StaticResourceExtension __xamlStaticResourceExt51 = __xamlStaticResourceExt5;
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider9 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider51 = __serviceProvider9;
			global::System.Type __type9 = typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget);
			object[] __targetObject5 = new object[0 + 3];
			__targetObject5[0] = emailButtonRef;
			__targetObject5[1] = gridCell;
			__targetObject5[2] = priorAuthItemTemplate;
			global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider __targetProvider5 = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(__targetObject5, QuanoLin.Mobile.Controls.SvgIconButton.FillColorProperty, nameScope);
			object __object51 = __targetProvider5;
			__serviceProvider51.Add(__type9, __targetProvider5);
			__serviceProvider9.Add(typeof(global::Xamarin.Forms.Xaml.IReferenceProvider), __object51);
			global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider __serviceProvider10 = __serviceProvider9;
			global::System.Type __type10 = typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver);
			global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver __xmlNamespaceResolver5 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
			__xmlNamespaceResolver5.Add("", "http://xamarin.com/schemas/2014/forms");
			__xmlNamespaceResolver5.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
			__xmlNamespaceResolver5.Add("prinelor", "clr-namespace:QuanoLin.Mobile.Controls");
			__xmlNamespaceResolver5.Add("converters", "clr-namespace:SymeFen.Mobile.Converters;assembly=SymeFen.Mobile.Controls");
			__xmlNamespaceResolver5.Add("forms", "clr-namespace:FFImageLoading.Forms;assembly=FFImageLoading.Forms");
			__xmlNamespaceResolver5.Add("transformations", "clr-namespace:FFImageLoading.Transformations;assembly=FFImageLoading.Transformations");
			__serviceProvider10.Add(__type10, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(__xmlNamespaceResolver5, typeof(PriorAuthItemTemplate).GetTypeInfo().Assembly));
			__serviceProvider9.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(62,13)));
			object __value4 = __xamlStaticResourceExt51.ProvideValue(__serviceProvider9);
			emailButtonRef.FillColor = (global::Xamarin.Forms.Color)__value4;
			emailButtonRef.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
			emailButtonRef.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
			((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.View>)gridCell.Children).Add(emailButtonRef);
			priorAuthItemTemplate.SetValue(global::Xamarin.Forms.ContentView.ContentProperty, gridCell);
		}

		private void __InitComponentRuntime()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(PriorAuthItemTemplate));
			this.emailButton = this.FindByName<QuanoLin.Mobile.Controls.SvgIconButton>("emailButton");
		}
		
		public Command EmailCommand
		{
			get => (Command) GetValue(EmailCommandProperty);
			set => SetValue(EmailCommandProperty, value);
		}
		
		public static BindableProperty EmailCommandProperty =
			BindableProperty.Create(
			  propertyName: "EmailCommand",
			  returnType: typeof(Command),
			  declaringType: typeof(PriorAuthItemTemplate),
			  defaultValue: default(Command),
			  defaultBindingMode: BindingMode.OneWay);
	}
}
