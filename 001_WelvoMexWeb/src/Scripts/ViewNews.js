// Client handlers of News/ViewNews.aspx: row selection, Edit, Delete and the details links.

// Selects the grid row of the given news id and puts the id into the SelectedNewsIdHidden field.
function SelectNewsRow(newsId) {
    var rows = document.querySelectorAll("tr.rgRow");
    for (var i = 0; i < rows.length; i++) {
        var selected = rows[i].cells[0].textContent.trim() === String(newsId);
        rows[i].className = selected ? "rgRow rgSelectedRow" : "rgRow";
    }
    document.getElementById("SelectedNewsIdHidden").value = newsId;
}

// Posts the form back with the action that ViewNews.Page_Load reads.
function PostNewsAction(action) {
    document.getElementById("NewsModifiedHidden").value = action;
    document.forms[0].submit();
}

function EditButton_Click(sender, args) {
    PostNewsAction("edit");
}

function DeleteButton_Click(sender, args) {
    PostNewsAction("delete");
}

// From a row's details link: select that article and open it in the form.
function ShowDetailsForm(newsId) {
    SelectNewsRow(newsId);
    PostNewsAction("edit");
    return false;
}

function ViewNewsOnAjaxRequestStart(sender, args) {
    ShowAjaxLoadingPanel(sender, args);
}

function ViewNewsOnAjaxResponseEnd(sender, args) {
    HideAjaxLoadingPanel(sender, args);
}

window.addEventListener("load", function () {
    var rows = document.querySelectorAll("tr.rgRow");
    for (var i = 0; i < rows.length; i++) {
        rows[i].addEventListener("click", function () {
            SelectNewsRow(this.cells[0].textContent.trim());
        });
    }
});
