/*
 * Tests the input dialog, here in its checkbox variant. Its Closed event hands back the closing
 * button and the typed text, which the constructor records in fields each test reads. The cases
 * cover the texts shown, the length limit, password masking, delayed focus with a raised panel
 * depth, the warning on empty input, submitting from the keyboard and the checkbox binding, plus a
 * plain message box.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class InputDialogTests
{
	private readonly InputCheckboxWnd _input;
	private DefaultWnd.Result? _result;
	private string _text;

	public InputDialogTests()
	{
		Scene.New();
		_input = Scene.Load(Scene.InputWnd<InputCheckboxWnd>("InputWnd"));
		// The loaded prefab is the plain input window, so the toggle is added by hand before
		// Checked can use it.
		_input.Checkbox = Scene.Add<UIToggle>(_input.gameObject, "Checkbox");
		_input.Closed += (result, text) =>
		{
			_result = result;
			_text = text;
		};
	}

	[Fact]
	public void ShowsTheDialogAndClosesWithTheTypedText()
	{
		// The last argument limits the text to 16 characters.
		_input.Show("Rename", "New name", "World_1", true, "OK", "Cancel", 16);
		Assert.Equal("Rename", _input.Label.text);
		Assert.Equal("New name", _input.Message.text);
		Assert.Equal("World_1", _input.Input.label.text);
		Assert.Equal(200f, _input.Position.y);
		_input.Input.value = "My castle with a very long name";
		Scene.Click(_input.LeftButton);
		Assert.Equal(DefaultWnd.Result.LeftButton, _result);
		// The 31-character input is cut to its first 16 characters, "My castle with a".
		Assert.Equal("My castle with a", _text);
		Assert.False(_input.Enabled);
		_input.Show("Rename", null, null, false, "OK", "Cancel");
		// SetPrevText brings back the text of the last close, even though this Show passed no
		// text.
		_input.SetPrevText();
		Assert.Equal("My castle with a", _input.Input.value);
	}

	[Fact]
	public void RightButtonClosesWithTheTextToo()
	{
		_input.Show("Rename", null, "World_1", false, "OK", "Cancel");
		// With the flag false the given text does not become the value, and a null message hides
		// the message object.
		Assert.Equal(string.Empty, _input.Input.value);
		Assert.False(_input.Message.gameObject.activeSelf);
		_input.Input.value = "abc";
		Scene.Click(_input.RightButton);
		Assert.Equal(DefaultWnd.Result.RightButton, _result);
		Assert.Equal("abc", _text);
	}

	[Fact]
	public void PasswordIsSingleLineAndMasked()
	{
		// Password mode wins over multiLine: the field stays single line and each of the six
		// characters shows as an asterisk.
		_input.Show("Password", null, null, false, "OK", "Cancel", isPassword: true, multiLine: true);
		_input.Input.value = "secret";
		Assert.False(_input.Input.label.multiLine);
		Assert.Equal("******", _input.Input.label.text);
	}

	[Fact]
	public void InputIsEnabledAndFocusedATenthOfASecondLaterWithTheRaisedPanel()
	{
		_input.Input.enabled = false;
		_input.Show("Rename", null, null, false, "OK", "Cancel", focus: true, changePanelDepth: true);
		// The panel depth is raised to 100 while shown and drops back to 5 on Hide.
		Assert.Equal(100, _input.GetComponent<UIPanel>().depth);
		// After 0.05 seconds the input is still disabled; it is enabled and selected only once 0.1
		// seconds have passed.
		Host.Step(0.05f);
		Assert.False(_input.Input.enabled);
		Host.Step(0.05f);
		Assert.True(_input.Input.enabled);
		Assert.True(_input.Input.isSelected);
		_input.Hide();
		Assert.Equal(5, _input.GetComponent<UIPanel>().depth);
	}

	[Fact]
	public void EmptyInputWarnsAndStillCloses()
	{
		var log = new StringWriter();
		var console = Console.Out;
		// Output is captured around the click so the empty input warning can be checked; the
		// dialog still closes with the left button.
		Console.SetOut(log);
		_input.Show("Rename", null, null, false, "OK", "Cancel");
		Scene.Click(_input.LeftButton);
		Console.SetOut(console);
		Assert.Contains("Input is empty", log.ToString());
		Assert.Equal(DefaultWnd.Result.LeftButton, _result);
	}

	[Fact]
	public void SubmitClosesOnlyAfterSubscribingToTheVirtualSubmit()
	{
		_input.Show("Rename", null, "abc", true, "OK", "Cancel");
		// Submit does nothing until SubscribeOnVirtualSubmit is called; after that it closes the
		// dialog as the left button with the current text.
		_input.Input.Submit();
		Assert.Null(_result);
		_input.SubscribeOnVirtualSubmit();
		_input.Input.Submit();
		Assert.Equal(DefaultWnd.Result.LeftButton, _result);
		Assert.Equal("abc", _text);
	}

	[Fact]
	public void CheckboxReadsAndSetsItsToggle()
	{
		_input.Checked = true;
		Assert.True(_input.Checkbox.value);
		_input.Checkbox.value = false;
		Assert.False(_input.Checked);
	}

	[Fact]
	public void MessageBoxShowsAndClosesWithItsButton()
	{
		var message = Scene.Load(Scene.MessageWnd());
		DefaultWnd.Result? closed = null;
		message.Closed += result => closed = result;
		message.Show("Error", "Something went wrong");
		Assert.Equal("Error", message.Label.text);
		Assert.Equal("Something went wrong", message.Message.text);
		Scene.Click(message.LeftButton);
		Assert.Equal(DefaultWnd.Result.LeftButton, closed);
		Assert.False(message.Enabled);
	}
}
