// Client handlers that the WelvoMex pages and controls name.

// Shows the page's loading panels.
function ShowAjaxLoadingPanel(sender, args) {
    SetLoadingPanelDisplay("block");
}

// Hides the page's loading panels.
function HideAjaxLoadingPanel(sender, args) {
    SetLoadingPanelDisplay("none");
}

function SetLoadingPanelDisplay(display) {
    var panels = document.getElementsByClassName("LoadingPanel");
    for (var i = 0; i < panels.length; i++) {
        panels[i].style.display = display;
    }
}

// A submit button was clicked: a second click is ignored while the page posts back.
function GenericSingleClickButton_Click(sender, args) {
    if (sender.getAttribute("data-clicked")) {
        return false;
    }
    sender.setAttribute("data-clicked", "true");
    ShowAjaxLoadingPanel(sender, args);
    return true;
}

// The same for a button that posts back outside AJAX.
function GenericSingleClickButtonNonAjax_Click(sender, args) {
    return GenericSingleClickButton_Click(sender, args);
}

function AjaxPanelRequestStart(sender, args) {
    ShowAjaxLoadingPanel(sender, args);
}

function AjaxPanelResponseEnd(sender, args) {
    HideAjaxLoadingPanel(sender, args);
}

// Hides the validation summary whose id (its class name here) is given.
function CloseValidationSummary(id) {
    var summaries = document.getElementsByClassName(id);
    for (var i = 0; i < summaries.length; i++) {
        summaries[i].style.display = "none";
    }
}
