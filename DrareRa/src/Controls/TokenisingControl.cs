using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DrareRa.Controls
{
	public class TokenisingControl : FWRichTextBox
	{
		public DataTemplate TokenTemplate
		{
			get { return (DataTemplate)GetValue(TokenTemplateProperty); }
			set { SetValue(TokenTemplateProperty, value); }
		}
		public static readonly DependencyProperty TokenTemplateProperty =
			DependencyProperty.Register("TokenTemplate", typeof(DataTemplate), typeof(TokenisingControl));



		/// <summary>
		/// Setting a new list renders each entry as a token in the caret's paragraph; a null list
		/// or a list of the wrong type is ignored.
		/// </summary>
		private static void onTokenSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			IList<String> newTokens = e.NewValue as IList<String>;

			if(newTokens == null) { return; }

			TokenisingControl sender = d as TokenisingControl;

			if(sender == null) { return; }

			Paragraph paragraph = sender.CaretPosition.Paragraph;

			foreach(string token in newTokens)
			{
				InlineUIContainer tokenContainer = sender.createTokenContainer(token, token);
				paragraph.Inlines.Add(tokenContainer);
			}
		}

		public IList<String> TokensSource
		{
			get { return (IList<String>)GetValue(TokensSourceProperty); }
			set { SetValue(TokensSourceProperty, value); }
		}
		public static readonly DependencyProperty TokensSourceProperty =
			DependencyProperty.Register("TokensSource", typeof(IList<String>), typeof(TokenisingControl), new PropertyMetadata(onTokenSourceChanged));


		/// <summary>
		/// evaluates the input string and returns a token or null if the input isn't meant to be a
		/// token
		/// </summary>
		/// <param name="text">all the text typed on this line</param>
		/// <returns><see cref="null" /> or a token</returns>
		public object TokenMatcher(String text)
		{
			// Only text ending in a semicolon or comma becomes a token. The separator is dropped
			// and the rest trimmed and upper-cased, so " ab;" yields "AB" and a lone ";" yields an
			// empty token.
			if(!text.EndsWith(";") && !text.EndsWith(","))
			{
				return null;
			}
						
			return text.Substring(0, text.Length - 1).Trim().ToUpper();
		}

		public TokenisingControl()
		{
			this.TextChanged += new System.Windows.Controls.TextChangedEventHandler(onTokenTextChanged);
		}


		private void onTokenTextChanged(Object sender, TextChangedEventArgs e)
		{
			// Only the text run behind the caret is examined, so a separator typed into the middle
			// of earlier text checks only what precedes it in that run.
			String inputText = CaretPosition.GetTextInRun(LogicalDirection.Backward);
			object token = TokenMatcher(inputText);

			if(token == null ) { return; } //keep processing text inputs

			// a token is only inserted when a run in the paragraph ends with the typed text
			if(!CaretPosition.Paragraph.Inlines.Any(inline => inline is Run && ((Run)inline).Text.EndsWith(inputText))) { return; }

			replaceTextWithToken(inputText, token);

			// if there is a 'list' to update, update it here
			if(TokensSource != null)
			{
				TokensSource.Add((String)token);
			}
		}

		private void replaceTextWithToken(String inputText, object token)
		{
			// if we don't remove this event handler we will go into a huge loop replacing text with
			// token with text with token with text with token with tex... etc forever until we get
			// a StackOverflow exception
			this.TextChanged -= new System.Windows.Controls.TextChangedEventHandler(onTokenTextChanged);

			Paragraph paragraph = CaretPosition.Paragraph;
			// Picks the first run whose text ends with the typed text; if no run matches, no token
			// is inserted, though the handler is still restored.
			Run textRun = paragraph.Inlines.FirstOrDefault(inline =>
			{
				Run run = inline as Run;
				return (run != null) && run.Text.EndsWith(inputText);
			}) as Run;

			if(textRun != null)
			{
				InlineUIContainer tokenContainer = createTokenContainer(inputText, token);
				// replace the run with the token
				paragraph.Inlines.InsertBefore(textRun, tokenContainer);

				// if the run is just the text token then remove it
				if(textRun.Text == inputText)
				{
					paragraph.Inlines.Remove(textRun);
				}
				else
				{
					// The text before the trailing match is kept ahead of the token.
					int startIndex = textRun.Text.Length - inputText.Length;
					Run remainingTextRun = new Run(textRun.Text.Substring(0, startIndex));

					paragraph.Inlines.InsertBefore(tokenContainer, remainingTextRun);
					paragraph.Inlines.Remove(textRun);
				}
			}
			
			// re-add the handler so once the current text box in the flow document we toggle over to
			// text evaluation again
			this.TextChanged += new System.Windows.Controls.TextChangedEventHandler(onTokenTextChanged);
		}

		/// <summary>
		/// creates an inline container and chucks a content presenter in it with our token, the
		/// content presenter is bound to our template string or custom template </summary>
		private InlineUIContainer createTokenContainer(String inputText, object token)
		{
			ContentPresenter tokenPresenter = new ContentPresenter() { Content = token, ContentTemplate = TokenTemplate };
			InlineUIContainer tokenContainer = new InlineUIContainer(tokenPresenter);

			tokenContainer.BaselineAlignment = BaselineAlignment.TextBottom;
			return tokenContainer;
		}
	}
}
