// Sizes the grid named by the Expand100GridHidden field to the height left in the window.
function SizeGridTo100Height() {
    var field = document.getElementById("Expand100GridHidden");
    var grid = field ? document.getElementById(field.value) : null;
    if (grid) {
        var height = window.innerHeight - grid.getBoundingClientRect().top - 20;
        grid.style.height = Math.max(height, 150) + "px";
        grid.style.overflow = "auto";
    }
}

window.addEventListener("load", SizeGridTo100Height);
window.addEventListener("resize", SizeGridTo100Height);
